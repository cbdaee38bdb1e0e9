using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

namespace ZENROLOR.Updater.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase
    {
        public static AppSettings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return defaultInstance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppSettings()
        {
        }

        private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.SettingsBase.Synchronized(new AppSettings())));
    }
}
