namespace Welvevio.DataRecall.UI.Properties
{
    /// <summary>
    /// The program's application settings, read from the applicationSettings section of its
    /// app.config; a setting missing there has the default given here.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The shared instance.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Address of the web service that localhost.Service calls.
        /// </summary>
        [System.Configuration.ApplicationScopedSettingAttribute()]
        [System.Configuration.SpecialSettingAttribute(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValueAttribute("http://localhost:8731/Service.asmx")]
        public string DataRecall_localhost_Service
        {
            get { return ((string)(this["DataRecall_localhost_Service"])); }
        }
    }
}
