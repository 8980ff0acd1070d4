using System.ComponentModel;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    // PLACEHOLDER: to be replaced
    public class RegisterForm : Form
    {

    }
}
