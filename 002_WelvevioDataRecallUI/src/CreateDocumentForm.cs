using System.ComponentModel;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    // PLACEHOLDER: to be replaced
    public class CreateDocumentForm : Form
    {
        public string FileName; public string FileDescription; public bool IsPasswordRequired; public string Password; public BindingList<Category> Categories;
    }
}
