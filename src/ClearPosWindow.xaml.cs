namespace WPFPriviRel
{
    using HidSharp;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;

    public class ClearPosWindow : Window, IComponentConnector
    {
        private static HidStream iStream;
        private BackgroundWorker backgroundworker_Down = new BackgroundWorker();
        private BackgroundWorker backgroundworker_Read = new BackgroundWorker();
        private BackgroundWorker NameGetWorker = new BackgroundWorker();
        public SortedDictionary<int, string> NameDict = new SortedDictionary<int, string>();
        public static SerialPort _serialport = new SerialPort();
        private static int ClearPosNum = -1;
        internal ClearPosWindow Window;
        internal Border LayoutRoot;
        internal TextBlock Connect_Label;
        internal Grid Connect_Grid;
        internal Button Button_Cancel;
        internal Button Button_DownLoad;
        internal Grid DownloadMethodGrid;
        internal ComboBox NameCombo;
        internal CheckBox ClearAllCheckBox;
        internal Grid Connect_Progress_Grid;
        internal ProgressBar Connect_ProgressBar;
        internal Grid Complete_Grid;
        internal Button Complete_Button;
        private bool _contentLoaded;
        private bool ClearAll = false;

        public ClearPosWindow()
        {
            this.InitializeComponent();
            this.backgroundworker_Down.DoWork += new DoWorkEventHandler(this.backgroundworker_Down_DoWork);
            this.backgroundworker_Down.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundworker_Down_RunWorkerCompleted);
            this.backgroundworker_Down.ProgressChanged += new ProgressChangedEventHandler(this.backgroundworker_Down_ProgressChanged);
            this.backgroundworker_Read.DoWork += new DoWorkEventHandler(this.backgroundworker_Read_DoWork);
            this.backgroundworker_Read.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundworker_Read_RunWorkerCompleted);
        }

        public ClearPosWindow(HidStream Port)
        {
            this.InitializeComponent();
            this.backgroundworker_Down.DoWork += new DoWorkEventHandler(this.backgroundworker_Down_DoWork);
            this.backgroundworker_Down.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundworker_Down_RunWorkerCompleted);
            this.backgroundworker_Down.ProgressChanged += new ProgressChangedEventHandler(this.backgroundworker_Down_ProgressChanged);
            this.backgroundworker_Read.DoWork += new DoWorkEventHandler(this.backgroundworker_Read_DoWork);
            this.backgroundworker_Read.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundworker_Read_RunWorkerCompleted);
            iStream = Port;
            this.NameGetWorker.DoWork += new DoWorkEventHandler(this.NameGetWorker_DoWork);
            this.NameGetWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.NameGetWorker_RunWorkerCompleted);
            this.NameGetWorker.RunWorkerAsync();
        }

        private void NameGetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.NameCombo.IsEnabled = true;
            this.Button_DownLoad.IsEnabled = true;
            this.Button_Cancel.IsEnabled = true;
            this.ClearAllCheckBox.IsEnabled = true;
            foreach (KeyValuePair<int, string> pair in this.NameDict)
            {
                ComboBoxItem newItem = new ComboBoxItem();
                newItem.Content = pair.Value;
                newItem.Tag = pair.Key;
                this.NameCombo.Items.Add(newItem);
            }
        }

        private void NameGetWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool flag = false;
            byte[] buffer = new byte[] { 0, 0xff, 0xff, 2, 14, 0x10 };
            iStream.Write(buffer);
            byte[] buffer2 = new byte[0x40];
            int num = 0;
            while (!flag)
            {
                Thread.Sleep(150);
                iStream.Read(buffer2, 0, 0x40);
                for (int i = 1; i < 0x40; i++)
                {
                    if ((buffer2[i] == 0xff) && (buffer2[i - 1] == 0xff))
                    {
                        if (((buffer2[i + 1] == 4) && (buffer2[i + 2] == 250)) && ((buffer2[i + 3] == 0x4f) && (buffer2[i + 4] == 0x4b)) && (buffer2[i + 5] == 0x98))
                        {
                            flag = true;
                        }
                        else
                        {
                            int num3 = buffer2[i + 1];
                            byte[] chArray2 = new byte[num3 - 2];
                            for (int j = 3; j < (num3 + 1); j++)
                            {
                                chArray2[j - 3] = buffer2[i + j];
                            }
                            string str = Encoding.GetEncoding("gb2312").GetString(chArray2);
                            this.NameDict.Add(num, str);
                            num++;
                        }
                        break;
                    }
                }
            }
        }

        private void _serialport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            MessageBox.Show("!");
        }

        private void backgroundworker_Read_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Complete_Grid.Visibility = Visibility.Visible;
            this.Connect_Progress_Grid.Visibility = Visibility.Hidden;
            this.Connect_Label.Text = "擦除完成";
        }

        private void backgroundworker_Down_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Connect_ProgressBar.Value = e.ProgressPercentage;
        }

        private void backgroundworker_Down_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.Connect_Label.Text = e.Error.Message;
                return;
            }
            this.backgroundworker_Read.RunWorkerAsync();
        }

        private void backgroundworker_Read_DoWork(object sender, DoWorkEventArgs e)
        {
            for (bool flag = false; !flag; flag = true)
            {
                Thread.Sleep(50);
                byte[] buffer = new byte[0x40];
                iStream.Read(buffer);
            }
        }

        private void backgroundworker_Down_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            if (!this.ClearAll)
            {
                string s = this.NameDict[ClearPosNum];
                byte[] bytes = Encoding.GetEncoding("gb2312").GetBytes(s);
                byte[] data = new byte[2 + bytes.Length];
                data[0] = (byte) (bytes.Length + 2);
                data[1] = 7;
                for (int i = 2; i < data.Length; i++)
                {
                    data[i] = bytes[i - 2];
                }
                byte[] buffer3 = UsbDataTransfer.DataToUSB(data);
                iStream.Write(buffer3);
                Thread.Sleep(50);
                worker.ReportProgress(100);
            }
            else
            {
                int num2 = this.NameDict.Count;
                foreach (KeyValuePair<int, string> pair in this.NameDict)
                {
                    num2--;
                    string name = pair.Value;
                    byte[] buffer4 = Encoding.GetEncoding("gb2312").GetBytes(name);
                    byte[] buffer5 = new byte[2 + buffer4.Length];
                    buffer5[0] = (byte) (buffer4.Length + 2);
                    buffer5[1] = 7;
                    for (int j = 2; j < buffer5.Length; j++)
                    {
                        buffer5[j] = buffer4[j - 2];
                    }
                    byte[] buffer2 = UsbDataTransfer.DataToUSB(buffer5);
                    iStream.Write(buffer2);
                    Thread.Sleep(50);
                    if (num2 > 0)
                    {
                        byte[] buffer = new byte[0x40];
                        iStream.Read(buffer);
                    }
                    Thread.Sleep(150);
                }
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            iStream = null;
            base.Close();
        }

        private void Button_DownLoad_Click(object sender, RoutedEventArgs e)
        {
            bool? nullable2;
            bool? nullable3;
            bool flag;
            if ((this.NameCombo.SelectedIndex == -1))
            {
                nullable2 = this.ClearAllCheckBox.IsChecked;
                nullable3 = false;
                flag = !(nullable2.GetValueOrDefault() == nullable3.GetValueOrDefault() && nullable2.HasValue);
            }
            else
            {
                flag = true;
            }
            if (!flag)
            {
            }
            else if (iStream != null)
            {
                nullable2 = this.ClearAllCheckBox.IsChecked;
                if ((nullable2.GetValueOrDefault() == true) && nullable2.HasValue)
                {
                    this.ClearAll = true;
                }
                this.Connect_Label.Text = "开始擦除";
                this.Connect_Grid.Visibility = Visibility.Hidden;
                this.Connect_Progress_Grid.Visibility = Visibility.Visible;
                ClearPosNum = this.NameCombo.SelectedIndex;
                this.NameCombo.IsEnabled = false;
                this.ClearAllCheckBox.IsEnabled = false;
                this.backgroundworker_Down.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("SerialPort is Closed!");
                base.Close();
            }
        }

        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            iStream = null;
            base.Close();
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/WPFPriviRel;component/clearposwindow.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        private void Number_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.Key >= Key.D0) && (e.Key <= Key.D9)) || ((e.Key >= Key.NumPad0) && (e.Key <= Key.NumPad9)) || (e.Key == Key.Return) || (e.Key == Key.Back))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void ClearAllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (this.NameCombo.IsEnabled)
            {
                this.NameCombo.SelectedIndex = -1;
                this.NameCombo.IsEnabled = false;
            }
            else
            {
                this.NameCombo.IsEnabled = true;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.Window = (ClearPosWindow) target;
                    return;

                case 2:
                    this.LayoutRoot = (Border) target;
                    return;

                case 3:
                    this.Connect_Label = (TextBlock) target;
                    return;

                case 4:
                    this.Connect_Grid = (Grid) target;
                    return;

                case 5:
                    this.Button_Cancel = (Button) target;
                    this.Button_Cancel.Click += new RoutedEventHandler(this.Button_Cancel_Click);
                    return;

                case 6:
                    this.Button_DownLoad = (Button) target;
                    this.Button_DownLoad.Click += new RoutedEventHandler(this.Button_DownLoad_Click);
                    return;

                case 7:
                    this.DownloadMethodGrid = (Grid) target;
                    return;

                case 8:
                    this.NameCombo = (ComboBox) target;
                    return;

                case 9:
                    this.ClearAllCheckBox = (CheckBox) target;
                    this.ClearAllCheckBox.Click += new RoutedEventHandler(this.ClearAllCheckBox_Checked);
                    return;

                case 10:
                    this.Connect_Progress_Grid = (Grid) target;
                    return;

                case 11:
                    this.Connect_ProgressBar = (ProgressBar) target;
                    return;

                case 12:
                    this.Complete_Grid = (Grid) target;
                    return;

                case 13:
                    this.Complete_Button = (Button) target;
                    this.Complete_Button.Click += new RoutedEventHandler(this.Complete_Button_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
