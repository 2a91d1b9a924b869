/*
 * Dialog that asks for a loop repeat count. Keystrokes are filtered to digits and Backspace, and
 * every text change clamps the value into 2..127. After the window closes, the caller reads
 * Loop_Number and Is_Canceled. Confirm parses the text and clears Is_Canceled; Cancel, or closing
 * the window any other way, leaves Is_Canceled true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPriviRel
{
    /// <summary>
    /// LoopEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoopEditWindow : Window
    {
        public LoopEditWindow()
        {
            InitializeComponent();
            // Starts at 2, the lowest value the text-change handler allows.
            this.LoopTextBox.Text = "2";  
        }

        public LoopEditWindow(int LoopNumber)
        {
            InitializeComponent();
            // The text-change handler fires on this assignment, so an out-of-range argument is
            // clamped right away (for example 300 shows as 127).
            this.LoopTextBox.Text = LoopNumber.ToString();

        }
        public bool Is_Canceled = true;
        public int Loop_Number = 0;
        private void LoopTextBox_KeyDown_Handler(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys D0-D9 and Backspace get through; any other key is marked
            // handled so it never reaches the box. Numpad digits and Delete are blocked too.
            // Pasted text bypasses this handler, so the text-change handler checks the value
            // again.
            switch (e.Key)
            {
                case Key.D0:
                    break;
                case Key.D1:
                    break;
                case Key.D2:
                    break;
                case Key.D3:
                    break;
                case Key.D4:
                    break;
                case Key.D5:
                    break;
                case Key.D6:
                    break;
                case Key.D7:
                    break;
                case Key.D8:
                    break;
                case Key.D9:
                    break;
                case Key.Back:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        private void ConfirmButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            // Parses safely because the text-change handler keeps the text a number from 2 to 127.
            Loop_Number = int.Parse(this.LoopTextBox.Text);
            Is_Canceled = false;
            this.Close();
        }

        private void CancelButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            Is_Canceled = true;
            this.Close();
        }

        private void LoopTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(this.LoopTextBox.Text != "")
            {
                // Pasted text that is not a number reads as 0, and so becomes 2.
                int.TryParse(this.LoopTextBox.Text, out int LoopNum);
                // Setting Text fires this handler again; the second pass sees an in-range value
                // and changes nothing. For example, typing 200 becomes 127.
                if (LoopNum < 2)
                {
                    this.LoopTextBox.Text = "2";
                }
                if(LoopNum > 127)
                {
                    this.LoopTextBox.Text = "127";
                }
            }
            else
            {
                // An empty box, such as after backspacing the last digit, becomes 2 at once.
                this.LoopTextBox.Text = "2";
            }
        }
    }
}
