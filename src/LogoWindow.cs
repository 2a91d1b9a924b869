/*
 * Splash window that waits for its OnLoaded1 storyboard to finish and then hands over to a
 * FlowChartContent window.
 */
namespace WPFPriviRel
{
    using System;
    using System.Windows;
    using System.Windows.Media.Animation;

    /// <summary>
    /// LogoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LogoWindow : Window
    {
        public LogoWindow()
        {
            this.InitializeComponent();
            var sb = this.FindResource("OnLoaded1") as Storyboard;
            sb.Completed += new EventHandler(this.s_Completed);
        }

        /// <summary>
        /// MainWindow points at the new window before the splash closes, so the closed window is
        /// never the application's main window.
        /// </summary>
        void s_Completed(object sender, EventArgs e)
        {
            FlowChartContent nextWindow = new FlowChartContent();
            Application.Current.MainWindow = nextWindow;
            this.Close();
            nextWindow.Show();
        }
    }
}
