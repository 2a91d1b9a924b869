/*
 * A dialog that assigns a machine its number over a serial link. The user picks a total machine
 * count, which rebuilds the list of selectable numbers, and then a number. Set sends a four-byte
 * frame on one background worker while a second worker waits for a single reply byte; 0xfb as that
 * byte marks success. The result is shown when the reading worker finishes. Is_Canceled tells the
 * caller whether the dialog was left through Cancel, and the port and run state are static, so
 * every instance shares them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;

namespace WPFPriviRel
{
    /// <summary>
    /// numbersetwindow.xaml 的交互逻辑
    /// </summary>
    public partial class NumberSetWindow : Window
    {
        /// <summary>
        /// Supplied by the serial-port constructor. The parameterless constructor leaves it and the
        /// worker handlers unset.
        /// </summary>
        static SerialPort Port;
        /// <summary>
        /// Set from the reply of each run, so an earlier success does not carry over.
        /// </summary>
        static bool Is_Complete = false;
        /// <summary>
        /// Both hold 1-based values taken from the combo boxes. They are set in Button_Set_Click
        /// before the workers start and are sent as single bytes.
        /// </summary>
        static int Number_of_Machine = -1;
        static int Sum_Number_of_Machine = -1;

        public bool Is_Canceled = false;
        /// <summary>
        /// Worker1 writes the request and Worker2 reads the reply. Both are started together rather
        /// than one after the other.
        /// </summary>
        BackgroundWorker Worker1 = new BackgroundWorker();
        BackgroundWorker Worker2 = new BackgroundWorker();

        public NumberSetWindow()
        {
            InitializeComponent();
        }

        public NumberSetWindow(SerialPort Com_Port)
        {
            InitializeComponent();
            Port = Com_Port;

            Number_Combo_Box_Copy.SelectionChanged +=new SelectionChangedEventHandler(Number_Combo_Box_Copy_SelectionChanged);

            Worker1.DoWork+=new DoWorkEventHandler(Worker1_DoWork);           
            Worker2.DoWork += new DoWorkEventHandler(Worker2_DoWork);
            Worker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker2_RunWorkerCompleted);
        }
        void Number_Combo_Box_Copy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Example: choosing the third total (index 2) gives selectitem 3 and the numbers 1号 to
            // 3号. The list is rebuilt only when its count changes, and clearing it drops any
            // chosen number, so the number must be picked again.
            int selectitem = Number_Combo_Box_Copy.SelectedIndex + 1;          
            if(selectitem!=Number_Combo_Box.Items.Count)
            {
                Number_Combo_Box.Items.Clear();
                for (int i = 0; i < selectitem; i++)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = (i+1).ToString() + "号";
                    Number_Combo_Box.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Runs after the reader finishes, whether the reply was right, wrong or timed out. Both
        /// outcomes show the completion grid, each with its own message.
        /// </summary>
        void Worker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Is_Complete)
            {
                Number_Set_Label.Text = "设定完成";
                Complete_Grid.Visibility = Visibility.Visible;
            }
            else
            {
                Number_Set_Label.Text = "设定失败";
                Complete_Grid.Visibility = Visibility.Visible;
            }
        }

        void Worker2_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Blocks until one byte arrives or the port's read timeout expires. Any byte other
                // than 0xfb counts as failure.
                int receivedata = Port.ReadByte();
                Is_Complete = (receivedata == 0xfb);
            }
            catch (TimeoutException)
            {
                Is_Complete = false;
            }
        }

        void Worker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (Port.IsOpen)
            {
                // Frame layout: header bytes 0xfd and 0x09, then this machine's number, then the
                // total. Example: number 2 of 4 sends FD 09 02 04.
                byte[] twoBytes = new byte[4];               
                twoBytes[0] = 0xfd;
                twoBytes[1] = 0x09;
                twoBytes[2] = (byte)(Number_of_Machine);
                twoBytes[3] = (byte)(Sum_Number_of_Machine);

                // Bytes go out one at a time, with a 10 ms pause after each write.
                for (int i = 0; i < 4; i++)
                {
                    Port.Write(twoBytes, i, 1);
                    Thread.Sleep(10);
                }               
                          
            }
            else
            {
                MessageBox.Show("RS232 Port Is Closed!");
                // DoWork runs off the UI thread, so closing the window goes through the
                // Dispatcher.
                Dispatcher.Invoke(new Action(Close));
            }
        }


        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Is_Canceled = true;
            Close();
        }

        private void Button_Set_Click(object sender, RoutedEventArgs e)
        {

            // Requires a chosen number and a total index at least as large, so the number never
            // exceeds the total. Otherwise the click does nothing.
            if ((this.Number_Combo_Box.SelectedIndex != -1) && (this.Number_Combo_Box_Copy.SelectedIndex >= this.Number_Combo_Box.SelectedIndex))
            {
                Number_Set_Label.Text = "设定中，请等待";
                Number_of_Machine = Number_Combo_Box.SelectedIndex + 1;
                Sum_Number_of_Machine = Number_Combo_Box_Copy.SelectedIndex + 1;
                Worker1.RunWorkerAsync();
                Worker2.RunWorkerAsync();

                Number_Set_Grid.Visibility = Visibility.Hidden;
            }
        }

        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            // Leaving through the completion screen counts as not canceled, whether the setting
            // succeeded or failed.
            Is_Canceled = false;
            Close();
        }
    }
}
