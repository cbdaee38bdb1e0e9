using System.CodeDom.Compiler;

namespace ZENROLOR.Updater.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase
    {
        public static AppSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public AppSettings()
        {
        }

        private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.SettingsBase.Synchronized(new AppSettings())));
    }
}
