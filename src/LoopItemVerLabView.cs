/*
 * Loop block for the flow chart that holds a repeat count starting at 2, shows it in
 * LoopNumberTextBlock, and lets the user change it through a modal LoopEditWindow.
 */
namespace WPFPriviRel
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// LoopItemVerLabView.xaml 的交互逻辑
    /// </summary>
    public partial class LoopItemVerLabView : UserControl
    {
        /// <summary>
        /// Fixed capacity of 100 slots; nothing in this class fills them.
        /// </summary>
        public ActionRectangle[] PosesinLoop = new ActionRectangle[100];
        public int Loop_Number = 0;
        public int Item_Number = 0;
        public bool Item_Be_Connected;
        public bool Item_Connected;
        public bool Loop_Seted;
        public int Item_Content = 0;
        public FlowChartContent.Connector _connect_from;
        public FlowChartContent.Connector _connect_to;
        public FlowChartContent.Connector _Loop_Connector;

        public LoopItemVerLabView()
        {
            this.InitializeComponent();
            this.Loop_Number = 2;
            this.LoopNumberTextBlock.Text = "2";
        }

        /// <summary>
        /// Also resets the connection flags explicitly. The parameterless constructor leaves
        /// Item_Number at 0 and the flags at their default of false.
        /// </summary>
        public LoopItemVerLabView(int Number)
        {
            this.InitializeComponent();
            this.Item_Number = Number;
            this.Item_Connected = false;
            this.Item_Be_Connected = false;
            this.Loop_Seted = false;
            this.Loop_Number = 2;
            this.LoopNumberTextBlock.Text = "2";
        }

        /// <summary>
        /// The count and the label change together, and only when the dialog was not cancelled, so
        /// they stay in step.
        /// </summary>
        private void LoopEdit_Click_Event(object sender, RoutedEventArgs e)
        {
            LoopEditWindow window = new LoopEditWindow(this.Loop_Number);
            window.ShowDialog();
            if (!window.Is_Canceled)
            {
                this.Loop_Number = window.Loop_Number;
                this.LoopNumberTextBlock.Text = this.Loop_Number.ToString();
            }
        }
    }
}
