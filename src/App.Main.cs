namespace WPFPriviRel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;

    public partial class App : Application
    {
        private bool _contentLoaded;

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                base.StartupUri = new Uri("LogoWindow.xaml", UriKind.Relative);
                Uri resourceLocator = new Uri("/WPFPriviRel;component/app.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode, STAThread, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            App application = new App();
            application.InitializeComponent();
            application.Run();
        }
    }
}
