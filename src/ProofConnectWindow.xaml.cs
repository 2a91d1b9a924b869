/*
 * Lists the serial ports and opens the chosen one at 9600 baud. It then runs two workers on that
 * shared static port: one sends "S" every 300 ms, and the other reads bytes. After the first 0xFE
 * byte, the reader stores 24 bytes and then stops. If all 24 arrive, the completion handler copies
 * 17 of them into ProofPositions and shows the completion view. On a read timeout it returns to
 * the port list instead.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Threading;


namespace WPFPriviRel
{
    /// <summary>
    /// ProofConnectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProofConnectWindow : Window
    {
        public string Serial_Name;
        /// <summary>
        /// Starts true and becomes false only when Complete is clicked after a 0xFE byte was seen.
        /// Callers should read ProofPositions only when it is false.
        /// </summary>
        public bool Is_Cannceled;
        public double[] ProofPositions = new double[17];

        /// <summary>
        /// Loop flag shared by both workers. Connect sets it true. The reader clears it after 24
        /// bytes or on a read timeout, which also stops the sender's writes.
        /// </summary>
        private static bool _continue = false;
        private static bool Is_Connected = false;
        private static bool Is_Completed = false;
        /// <summary>
        /// Only the first 24 slots are ever written by the reader.
        /// </summary>
        private static double[] Data = new double[100];

        /// <summary>
        /// Static, so all instances of the window share one port. Connect closes any earlier port
        /// before replacing it.
        /// </summary>
        private static SerialPort _serialPort;
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        BackgroundWorker backgroundWorker2 = new BackgroundWorker();

        public ProofConnectWindow()
        {
            this.InitializeComponent();
            Serial_Name = "";
            Is_Cannceled = true;
            this.Com_List.SelectionMode = SelectionMode.Single;
            string[] CommPortNames = SerialPort.GetPortNames();
            // Each item's Content is the port name string, which Connect reads back with an "as
            // string" cast.
            foreach (string port in CommPortNames)
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = port;
                this.Com_List.Items.Add(lbi);
            }
            // Only worker 1 has completion and progress handlers. Worker 2 runs without any.
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The port is still null if Connect never got as far as creating one.
            if (ProofConnectWindow._serialPort != null)
            {
                ProofConnectWindow._serialPort.Close();
            }
            Is_Cannceled = true;
            this.Close();
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            // If nothing is selected, the click does nothing.
            if (this.Com_List.SelectedItem != null)
            {
                if (ProofConnectWindow._serialPort != null)
                {
                     ProofConnectWindow._serialPort.Close();
                }
                ListBoxItem item = this.Com_List.SelectedItem as ListBoxItem;
                Serial_Name = item.Content as string;
                Progress_Label.Text = "正在连接，请等待";
                this.ButtonGrid.Visibility = Visibility.Hidden;
                this.ProgressGrid.Visibility = Visibility.Visible;
                ProofConnectWindow._serialPort = new SerialPort();
                ProofConnectWindow._serialPort.PortName = Serial_Name;
                // 8 data bits, no parity and one stop bit. The 12000 ms read timeout roughly
                // matches the 40 × 300 ms polling window of worker 2.
                ProofConnectWindow._serialPort.BaudRate = 9600;
                ProofConnectWindow._serialPort.Parity = Parity.None;
                ProofConnectWindow._serialPort.DataBits = 8;
                ProofConnectWindow._serialPort.StopBits = StopBits.One;
                ProofConnectWindow._serialPort.Handshake = Handshake.None;
                ProofConnectWindow._serialPort.ReadTimeout = 12000;
                ProofConnectWindow._serialPort.WriteTimeout = 12000;
                // Open throws if the port is missing or in use. The choice view then comes back,
                // and the workers start only after it succeeds.
                try
                {
                    ProofConnectWindow._serialPort.Open();
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.IO.IOException || ex is InvalidOperationException || ex is ArgumentException)
                {
                    Progress_Label.Text = "请从端口列表中选择一个链接";
                    this.ProgressGrid.Visibility = Visibility.Hidden;
                    this.ButtonGrid.Visibility = Visibility.Visible;
                    return;
                }
                // These flags are static, so they are reset here to let a retry after a timeout
                // start clean.
                ProofConnectWindow.Is_Connected = false;
                ProofConnectWindow.Is_Completed = false;
                ProofConnectWindow._continue = true;
                this.backgroundWorker2.RunWorkerAsync();
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        private void Button_Complete_Click(object sender, RoutedEventArgs e)
        {
            if (ProofConnectWindow.Is_Connected)
            {
                Is_Cannceled = false;
            }
            else
            {
                this.Is_Cannceled = true;
            }
            ProofConnectWindow._serialPort.Close();
            this.Close();
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Up to 40 sends spaced 300 ms apart, about 12 s in all. Once _continue is false, the
            // loop still sleeps out its iterations but writes nothing.
            for (int i = 0; i < 40; i++)
            {
                if (ProofConnectWindow._continue)
                {
                    ProofConnectWindow._serialPort.Write("S");
                }
                Thread.Sleep(300);
            }
        }
        /// <summary>
        /// Runs on the UI thread. The percentage is sigleindex × 4, so 24 stored bytes report 96.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProofConnectWindow.Is_Connected)
            {
                Progress_Label.Text = "已连接，正在进行校对";
            }
            this.ProofProgressBar.Value = e.ProgressPercentage;
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Data[0] holds the 0xFE marker byte, so the positions are Data[1] to Data[17].
            // Data[18] to Data[23] are read but not copied.
            if (ProofConnectWindow.Is_Completed)
            {
                for (int i = 0; i < 17; i++)
                {
                    this.ProofPositions[i] = ProofConnectWindow.Data[i + 1];                   
                }
                Progress_Label.Text = "校对完成";
                this.ProgressGrid.Visibility = Visibility.Hidden;
                this.CompleteGrid.Visibility = Visibility.Visible;
            }
            else
            {
                // This branch is reached after a read timeout, when Is_Completed was left false.
                Progress_Label.Text = "连接超时，请重新再试";
                this.ProgressGrid.Visibility = Visibility.Hidden;
                this.ButtonGrid.Visibility = Visibility.Visible;
                this.ProofProgressBar.Value = 0;
            }
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // ReportProgress throws unless this is true, so it is set before the first report.
            worker.WorkerReportsProgress = true;
            int sigleindex = 0;
            while (ProofConnectWindow._continue)
            {
                try
                {
                    int sigledata = 0;
                   
                    sigledata = ProofConnectWindow._serialPort.ReadByte();
                    // Bytes before the first 0xFE are dropped, and the marker itself is stored at
                    // Data[0]. After that, Is_Connected stays true, so later 0xFE bytes are stored
                    // as ordinary data.
                    if (sigledata == 0xFE)
                    {
                        ProofConnectWindow.Is_Connected = true;
                    }

                    if (ProofConnectWindow.Is_Connected && sigleindex < 24)
                    {
                        ProofConnectWindow.Data[sigleindex] = sigledata;
                        sigleindex++;
                        worker.ReportProgress(sigleindex*4, sigleindex);
                    }
                    // Reaching 24 ends both loops and marks success for the completion handler.
                    if (sigleindex == 24)
                    {
                        ProofConnectWindow._continue = false;
                        ProofConnectWindow.Is_Completed = true;
                    }
                   
                }
                catch (TimeoutException)
                {
                    // No byte within 12000 ms ends reading with Is_Completed false, which the
                    // completion handler reports as a connection timeout.
                    ProofConnectWindow._continue = false;
                    ProofConnectWindow.Is_Completed = false;
                }
                // Pauses 100 ms between reads.
                Thread.Sleep(100);
            }
        }
    }
}
