using System;

namespace Welvevio.DataRecall.UI
{
    // PLACEHOLDER: to be replaced
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
        }
    }
}
