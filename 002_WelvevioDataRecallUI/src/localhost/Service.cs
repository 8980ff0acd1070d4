namespace Welvevio.DataRecall.UI.localhost
{
    // PLACEHOLDER: to be replaced
    public class Service { public string GetLastVersion() { return ""; } }
}
