/*
 * Reads a list of named entries from a HID device and then fetches the frame data of one chosen
 * entry, or of every entry, for the caller. On construction a background worker sends a name query
 * and fills NameDict from the replies, after which the combo box and buttons are enabled. The
 * download button picks single or all mode and starts Upload_Worker, which sends one request per
 * name, collects 64-byte replies until a fixed terminator sequence and keeps their payloads in
 * UploadedData. The completion button turns those payloads into PosData frames in Up_Load_Datas
 * and copies the success flag before closing, so the public fields hold the result once the window
 * is gone. Most flags are static and therefore shared by every instance of this window.
 */
using HidSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPriviRel
{
    /// <summary>
    /// UploadPositionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UploadPositionWindow : Window
    {
        /// <summary>
        /// Public result flag, copied from Is_UpLoad_Successed only in Complete_Button_Click;
        /// closing through Cancel or after an error leaves it false.
        /// </summary>
        public bool Is_Successed = false;
        /// <summary>
        /// Set true when a reply carrying the terminator arrives. In all mode it is reset before
        /// each name, so after the loop it reflects only the last name's exchange.
        /// </summary>
        static private bool Is_UpLoad_Successed = false;
        /// <summary>
        /// Set by a read timeout; Upload_Worker_RunWorkerCompleted closes the window when it is
        /// true.
        /// </summary>
        static private bool Is_Erro = false;
        /// <summary>
        /// Chooses between fetching the single selected name and fetching every name; written by
        /// Button_DownLoad_Click before the worker starts.
        /// </summary>
        static private bool Is_All = true;
        /// <summary>
        /// Key into NameDict taken from the selected combo item's Tag; -1 in all mode.
        /// </summary>
        static private int SelectedNumber = -1;
        /// <summary>
        /// Only TranslateRawData reads this array; the constructor resets it to one element.
        /// </summary>
        static private int[] RawDatas = new int[1];
        /// <summary>
        /// Static, so every window shares the stream handed to the latest constructor.
        /// </summary>
        static private HidStream iStream;
        private BackgroundWorker Upload_Worker = new BackgroundWorker();
        private BackgroundWorker NameGetWorker = new BackgroundWorker();
        /// <summary>
        /// Each element is one reply's decoded payload minus its first two bytes. TranslateUsbData
        /// reads indexes 0 to 31, so each element needs at least 32 bytes.
        /// </summary>
        private Collection<byte[]> UploadedData = new Collection<byte[]>();
        /// <summary>
        /// In all mode, frames of every name are appended here in ascending NameDict key order, one
        /// name after another.
        /// </summary>
        private Collection<FlowChartContent.PosData> AllCollection = new Collection<FlowChartContent.PosData>();
        public FlowChartContent.PosData[] Up_Load_Datas = new FlowChartContent.PosData[1];
        /// <summary>
        /// Keys are 0, 1, 2 and so on in the order the device reported the names.
        /// </summary>
        public SortedDictionary<int, string> NameDict = new SortedDictionary<int, string>();
        /// <summary>
        /// Wires no worker handlers and starts no name query, so the combo box is never filled by
        /// this constructor.
        /// </summary>
        public UploadPositionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers are attached and iStream is assigned before NameGetWorker starts, because its
        /// DoWork writes to the stream at once. The static flags are reset here since an earlier
        /// window may have left them set.
        /// </summary>
        public UploadPositionWindow(HidStream _port,SortedDictionary<int,string> nameDict)
        {
            InitializeComponent();
            NameDict = new SortedDictionary<int, string>();
            Is_UpLoad_Successed = false;
            Is_Erro = false;
            RawDatas = new int[1];
            Upload_Worker.DoWork += Upload_Worker_DoWork;
            Upload_Worker.RunWorkerCompleted += Upload_Worker_RunWorkerCompleted;
            Upload_Worker.ProgressChanged += Upload_Worker_ProgressChanged;
            iStream = _port;
            NameGetWorker.DoWork += NameGetWorker_DoWork;
            NameGetWorker.RunWorkerCompleted += NameGetWorker_RunWorkerCompleted;
            NameGetWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after the name query. Each combo item keeps its NameDict key in
        /// Tag, which Button_DownLoad_Click parses back into SelectedNumber.
        /// </summary>
        private void NameGetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ActionCombo.IsEnabled = true;
            Button_DownLoad.IsEnabled = true;
            Button_Cancel.IsEnabled = true;
            AllCheck.IsEnabled = true;
            ComboBoxItem combItem;
            foreach (var item in NameDict)
            {
                combItem=new ComboBoxItem();
                combItem.Content = item.Value;
                combItem.Tag = item.Key;
                ActionCombo.Items.Add(combItem);
            }
        }

        /// <summary>
        /// Sends the name query, then polls every 150 ms for a 64-byte report. Only the first 0xff
        /// 0xff pair in a report is handled because of the break; a report without a pair is
        /// skipped and polling goes on. After the pair comes either the terminator, which ends the
        /// loop, or a name record. The loop ends only on the terminator or when a read throws.
        /// </summary>
        private void NameGetWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool is_over = false;
            // The leading zero fills the report ID position that HidSharp takes as the first byte
            // of an output report.
            byte[] sendbuffer = new byte[] { 0x0, 0xff, 0xff, 0x02, 0x0e, 0x10 };
            iStream.Write(sendbuffer);

            byte[] get_data = new byte[64];

            int temp = 0;
            while (!is_over)
            {
                System.Threading.Thread.Sleep(150);
                iStream.Read(get_data, 0, 64);
                for (int i = 1; i < 64; i++)
                {
                    if (get_data[i] == 0xff && get_data[i - 1] == 0xff)
                    {
                        if (get_data[i + 1] == 0x04 && get_data[i + 2] == 0xfa && get_data[i + 3] == 0x4f && get_data[i + 4] == 0x4b && get_data[i + 5] == 0x98)
                        {
                            is_over = true;
                        }
                        else
                        {
                            // The byte after the pair is a length; num - 2 bytes starting three
                            // past the second 0xff are copied. Example: with the pair at 0 and 1
                            // (i = 1) and get_data[2] = 6, bytes 4 to 7 become the name and byte 3
                            // is skipped.
                            int num = get_data[i + 1];
                            byte[] twobytes = new byte[num - 2];
                            for (int j = 3; j < num + 1; j++)
                            {
                                twobytes[j - 3] = get_data[i + j];
                            }
                            string str = Encoding.GetEncoding("gb2312").GetString(twobytes);
                            // Keys are sequential in arrival order, so duplicate names still get
                            // separate entries.
                            NameDict.Add(temp, str);
                            temp++;
                        }
                        break;
                    }
                }
                    
                
            }
        }

        /// <summary>
        /// The value cycles 1 to 99 and back to 0 once per reply read, so the bar shows activity,
        /// not real completion.
        /// </summary>
        private void Upload_Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Connect_ProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// A timeout or an exception thrown from DoWork closes the window at once; otherwise the
        /// completion panel is shown and nothing is converted until Complete_Button is pressed.
        /// </summary>
        private void Upload_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Is_Erro || e.Error != null)
            {
                Close();
            }
            else
            {
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Complete_Grid.Visibility = Visibility.Visible;
                Connect_Label.Text = "上传完成";
            }
            
        }

        private void Upload_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // ReportProgress checks this flag when it is called, so setting it here before the
            // first report is enough.
            worker.WorkerReportsProgress = true;
            if (iStream != null)
            {
                if (Is_All == false)
                {
                    // Request packet: byte 0 is the total length (name bytes + 2), byte 1 is 0x05,
                    // then the GB2312 name bytes. Example: a 4-byte name gives [6, 0x05, b0, b1,
                    // b2, b3].
                    string str = NameDict[SelectedNumber];
                    byte[] temp = Encoding.GetEncoding("gb2312").GetBytes(str);
                    byte[] sendbuf = new byte[2 + temp.Length]; 
                    sendbuf[0] = (byte)(temp.Length + 2);
                    sendbuf[1] = 0x05;
                    for (int i = 2; i < sendbuf.Length; i++)
                    {
                        sendbuf[i] = temp[i - 2];
                    }
                    byte[] Usb_Data = UsbDataTransfer.DataToUSB(sendbuf);
                    iStream.Write(Usb_Data);
                    // A short pause before the first read of the reply.
                    System.Threading.Thread.Sleep(50);
                    bool is_over = false;
                    int percent = 0;
                    while (!is_over)
                    {
                        byte[] get_data = new byte[64];
                        try
                        {
                            // A read timeout throws TimeoutException, handled below.
                            iStream.Read(get_data, 0, 64);
                            //判断是否读取结束
                            for (int i = 1; i < 59; i++)
                            {
                                // Scanning stops at i = 58 so that get_data[i + 5] stays inside
                                // the 64-byte buffer; a pair followed by the terminator anywhere
                                // in that range ends the exchange.
                                if (get_data[i] == 0xff && get_data[i - 1] == 0xff)
                                {
                                    if (get_data[i + 1] == 0x04 && get_data[i + 2] == 0xfa && get_data[i + 3] == 0x4f && get_data[i + 4] == 0x4b && get_data[i + 5] == 0x98)
                                    {
                                        is_over = true;
                                        Is_UpLoad_Successed = true;
                                    }
                                    
                                }
                            }
                            // Reports that come before the terminator are kept; the report holding
                            // the terminator is not stored.
                            if(Is_UpLoad_Successed==false)
                            {
                                byte[] Single_UploadedData = UsbDataTransfer.USBToData(get_data);
                                // Drops the first two bytes of the decoded payload, so USBToData
                                // must return at least two bytes.
                                byte[] short_data = new byte[Single_UploadedData.Length-2];
                                Array.Copy(Single_UploadedData, 2, short_data, 0, Single_UploadedData.Length - 2);
                                UploadedData.Add(short_data);
                            }
                            
                        }
                        catch (TimeoutException)
                        {
                            // A timeout ends this exchange and flags the error, which makes the
                            // completed handler close the window.
                            MessageBox.Show("Timeout Error");
                            Is_UpLoad_Successed = false;
                            is_over = true;
                            Is_Erro = true;
                        }
                        percent++;
                        if (percent == 100)
                            percent = 0;
                        worker.ReportProgress(percent, percent);
                    }
                }
                else
                {
                    // Visits names in ascending key order. The flag is reset for each name so that
                    // each reply loop waits for its own terminator.
                    foreach (var item in NameDict)
                    {
                        Is_UpLoad_Successed = false;
                        string str = item.Value;
                        byte[] temp = Encoding.GetEncoding("gb2312").GetBytes(str);
                        byte[] sendbuf = new byte[2 + temp.Length];
                        sendbuf[0] = (byte)(temp.Length + 2);
                        sendbuf[1] = 0x05;
                        for (int i = 2; i < sendbuf.Length; i++)
                        {
                            sendbuf[i] = temp[i - 2];
                        }
                        byte[] Usb_Data = UsbDataTransfer.DataToUSB(sendbuf);
                        iStream.Write(Usb_Data);
                        System.Threading.Thread.Sleep(50);
                        bool is_over = false;
                        int percent = 0;
                        while (!is_over)
                        {
                            byte[] get_data = new byte[64];
                            try
                            {
                                iStream.Read(get_data, 0, 64);
                                //判断是否读取结束
                                for (int i = 1; i < 59; i++)
                                {
                                    if (get_data[i] == 0xff && get_data[i - 1] == 0xff)
                                    {
                                        if (get_data[i + 1] == 0x04 && get_data[i + 2] == 0xfa && get_data[i + 3] == 0x4f && get_data[i + 4] == 0x4b && get_data[i + 5] == 0x98)
                                        {
                                            is_over = true;
                                            Is_UpLoad_Successed = true;
                                        }

                                    }
                                }
                                if (Is_UpLoad_Successed == false)
                                {
                                    byte[] Single_UploadedData = UsbDataTransfer.USBToData(get_data);
                                    byte[] short_data = new byte[Single_UploadedData.Length - 2];
                                    Array.Copy(Single_UploadedData, 2, short_data, 0, Single_UploadedData.Length - 2);
                                    UploadedData.Add(short_data);
                                }

                            }
                            catch (TimeoutException)
                            {
                                MessageBox.Show("Timeout Error");
                                Is_UpLoad_Successed = false;
                                is_over = true;
                                Is_Erro = true;
                            }
                            percent++;
                            if (percent == 100)
                                percent = 0;
                            worker.ReportProgress(percent, percent);
                        }
                        // That name's frames are converted under its key into AllCollection before
                        // the buffer is cleared. After a timeout the frames already read are still
                        // converted and the loop moves on to the next name.
                        TranslateUsbData(item.Key);
                        UploadedData.Clear();
                        // Pause between one name's reply and the next request.
                        System.Threading.Thread.Sleep(100);
                    }
                }
                // If the last exchange never reached its terminator, its partial payloads are
                // discarded.
                if (!Is_UpLoad_Successed)
                    UploadedData.Clear();
            }
        }

        /// <summary>
        /// Closes without touching Is_Successed or the result arrays.
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Is_UpLoad_Successed = false;
            Close();
        }

        /// <summary>
        /// Only two states start a fetch: an item selected with AllCheck unchecked (single mode),
        /// or no selection with AllCheck checked (all mode). Any other combination, including a
        /// null IsChecked, does nothing. The mode controls are disabled so they cannot change while
        /// the worker runs.
        /// </summary>
        private void Button_DownLoad_Click(object sender, RoutedEventArgs e)
        {
            if ( (ActionCombo.SelectedIndex != -1) && (AllCheck.IsChecked==false))
            {
                Is_All = false;
                ActionCombo.IsEnabled = false;
                var selectedItem = ActionCombo.SelectedItem as ComboBoxItem;
                // Tag holds the int key stored in NameGetWorker_RunWorkerCompleted, converted
                // through its string form.
                SelectedNumber = int.Parse(selectedItem.Tag.ToString());
                Connect_Grid.Visibility = Visibility.Hidden;
                Connect_Progress_Grid.Visibility = Visibility.Visible;
                Option_All.IsEnabled = false;
                Option_Spiecify.IsEnabled = false;
                AllCheck.IsEnabled = false;
                Connect_Label.Text = "正在上传";
                Upload_Worker.RunWorkerAsync();
            }
            else if (ActionCombo.SelectedIndex == -1 && AllCheck.IsChecked == true)
            {
                Is_All = true;
                ActionCombo.IsEnabled = false;
                SelectedNumber = -1;
                Connect_Grid.Visibility = Visibility.Hidden;
                Connect_Progress_Grid.Visibility = Visibility.Visible;
                Option_All.IsEnabled = false;
                Option_Spiecify.IsEnabled = false;
                AllCheck.IsEnabled = false;
                Connect_Label.Text = "正在上传";
                Upload_Worker.RunWorkerAsync();
            }
            
        }

        /// <summary>
        /// In single mode the payloads are converted now, and NameDict is replaced by a dictionary
        /// holding only the selected entry. In all mode the frames already converted per name are
        /// copied out. The success flag is then copied for the caller.
        /// </summary>
        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_All)
            {
                TranslateUsbData();
                // The name is read before the dictionary is replaced, since the new one starts
                // empty.
                string str = NameDict[SelectedNumber];
                NameDict = new SortedDictionary<int, string>();
                NameDict.Add(SelectedNumber, str);
            }
            else
            {
                Up_Load_Datas = new FlowChartContent.PosData[AllCollection.Count];
                AllCollection.CopyTo(Up_Load_Datas, 0);
            }
            Is_Successed = Is_UpLoad_Successed;
            Close();
        }

        /// <summary>
        /// Turns every UploadedData payload into a PosData tagged with SelectedNumber and replaces
        /// Up_Load_Datas, which ends up empty when nothing was received. Layout: byte 0 loop
        /// marker, bytes 1 to 3 sign masks, 4 to 27 24 magnitudes, 28 speed, 29 delay, 30 and 31
        /// music.
        /// </summary>
        private void TranslateUsbData()
        {
            Collection<FlowChartContent.PosData> posCollection = new Collection<FlowChartContent.PosData>();
            for (int i = 0; i < UploadedData.Count; i++)
            {
                FlowChartContent.PosData posData = new FlowChartContent.PosData();
                posData.number = -1;
                posData.Loop_Time = -1;
                posData.Is_Loop_Start = false;
                posData.Is_Loop_End = false;
                posData.Delay = -1;
                posData.Speed = -1;
                posData.Pos = new int[24];
                posData.number = SelectedNumber;
                // The first byte encodes the loop marker. 0 means no loop. Above 128 means a frame
                // of a loop, with the count in the remainder, so 131 gives 3 loops; only the first
                // of a run above 128 starts the loop. Values from 1 to 128 mark a loop end with
                // that count.
                if (UploadedData[i][0] != 0)
                {
                    if (UploadedData[i][0] > 128)
                    {
                        // The i == 0 test comes first, so UploadedData[-1] is never read.
                        posData.Is_Loop_Start = i == 0 || UploadedData[i - 1][0] <= 128;
                        posData.Loop_Time = UploadedData[i][0] - 128;
                    }
                    else
                    {
                        posData.Is_Loop_End = true;
                        posData.Loop_Time = UploadedData[i][0];
                    }
                }
                int sign1 = UploadedData[i][1];
                int sign2 = UploadedData[i][2];
                int sign3 = UploadedData[i][3];
                int[] pos = new int[24];
                for (int j = 0; j < 24; j++)
                {
                    pos[j] = UploadedData[i][j + 4];
                }
                // Bit 7 - j of each mask negates one value, most significant bit first: mask k
                // covers pos[8k] to pos[8k + 7]. Example: sign1 = 0x81 negates pos[0] and pos[7].
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign1 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j] = pos[j] * (-1);
                }
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign2 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j + 8] = pos[j + 8] * (-1);
                }
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign3 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j + 16] = pos[j + 16] * (-1);
                }
                for (int j = 0; j < 24; j++)
                {
                    posData.Pos[j] = pos[j];
                }
                posData.Speed = UploadedData[i][28];
                posData.Delay = UploadedData[i][29];
                int Num_Music = -1;
                // If neither music byte is 251 or 252, they form a big-endian number with state 2,
                // e.g. 1 and 4 give 260. Both 251 gives state 4 and both 252 gives state 3, with
                // number -1. A mixed pair such as 251 and 5 assigns no state and leaves the number
                // at -1.
                if ((UploadedData[i][30] != 251) && (UploadedData[i][31] != 251) && (UploadedData[i][30] != 252) && (UploadedData[i][31] != 252))
                {
                    Num_Music = UploadedData[i][30] * 256 + UploadedData[i][31];
                    posData.Music_State = 2;
                }
                else
                {
                    if (UploadedData[i][30] == 251 && UploadedData[i][31] == 251)
                        posData.Music_State = 4;
                    else if (UploadedData[i][30] == 252 && UploadedData[i][31] == 252)
                        posData.Music_State = 3;
                }
                posData.Music_Number = Num_Music;
                posCollection.Add(posData);
            }
            Up_Load_Datas = new FlowChartContent.PosData[posCollection.Count];
            for (int i = 0; i < posCollection.Count; i++)
            {
                Up_Load_Datas[i] = posCollection[i];
            }
        }

        /// <summary>
        /// Same decoding, but the frames are tagged with the given key and appended to
        /// AllCollection, so results from successive names add up instead of replacing
        /// Up_Load_Datas.
        /// </summary>
        private void TranslateUsbData(int selected)
        {
            Collection<FlowChartContent.PosData> posCollection = new Collection<FlowChartContent.PosData>();
            for (int i = 0; i < UploadedData.Count; i++)
            {
                FlowChartContent.PosData posData = new FlowChartContent.PosData();
                posData.number = -1;
                posData.Loop_Time = -1;
                posData.Is_Loop_Start = false;
                posData.Is_Loop_End = false;
                posData.Delay = -1;
                posData.Speed = -1;
                posData.Pos = new int[24];
                posData.number = selected;
                if (UploadedData[i][0] != 0)
                {
                    if (UploadedData[i][0] > 128)
                    {
                        // UploadedData is cleared between names, so a loop start is judged only
                        // within one name's frames.
                        posData.Is_Loop_Start = i == 0 || UploadedData[i - 1][0] <= 128;
                        posData.Loop_Time = UploadedData[i][0] - 128;
                    }
                    else
                    {
                        posData.Is_Loop_End = true;
                        posData.Loop_Time = UploadedData[i][0];
                    }
                }
                int sign1 = UploadedData[i][1];
                int sign2 = UploadedData[i][2];
                int sign3 = UploadedData[i][3];
                int[] pos = new int[24];
                for (int j = 0; j < 24; j++)
                {
                    pos[j] = UploadedData[i][j + 4];
                }
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign1 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j] = pos[j] * (-1);
                }
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign2 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j + 8] = pos[j + 8] * (-1);
                }
                for (int j = 0; j < 8; j++)
                {
                    int temp3 = sign3 & (int)Math.Pow(2, 7 - j);
                    if (temp3 != 0)
                        pos[j + 16] = pos[j + 16] * (-1);
                }
                for (int j = 0; j < 24; j++)
                {
                    posData.Pos[j] = pos[j];
                }
                posData.Speed = UploadedData[i][28];
                posData.Delay = UploadedData[i][29];
                int Num_Music = -1;
                if ((UploadedData[i][30] != 251) && (UploadedData[i][31] != 251) && (UploadedData[i][30] != 252) && (UploadedData[i][31] != 252))
                {
                    Num_Music = UploadedData[i][30] * 256 + UploadedData[i][31];
                    posData.Music_State = 2;
                }
                else
                {
                    if (UploadedData[i][30] == 251 && UploadedData[i][31] == 251)
                        posData.Music_State = 4;
                    else if (UploadedData[i][30] == 252 && UploadedData[i][31] == 252)
                        posData.Music_State = 3;
                }
                posData.Music_Number = Num_Music;
                AllCollection.Add(posData);
            }
        }

        /// <summary>
        /// Walks RawDatas with the cursor temp. Four 0xFD bytes open a block whose number is taken
        /// from offsets 5 and 6; records then follow until four 0xFB bytes. The inner break leaves
        /// temp on that 0xFB run, so the outer check sees it and ends the walk. Each record uses 32
        /// values: 1 loop marker, 3 sign masks, 24 magnitudes, speed, delay and 2 music values.
        /// </summary>
        private void TranslateRawData()
        {
            bool is_out = true;
            int temp = 0;
            Collection<FlowChartContent.PosData> posCollection = new Collection<FlowChartContent.PosData>();
            int Number = -1;
            while (is_out)
            {
                if (RawDatas[temp] == 0xFB)
                {
                    if (RawDatas[temp + 1] == 0xFB && RawDatas[temp + 2] == 0xFB && RawDatas[temp + 3] == 0xFB)
                        is_out = false;
                }
                else if (RawDatas[temp] == 0xFD)
                {
                    if (RawDatas[temp + 1] == 0xFD && RawDatas[temp + 2] == 0xFD && RawDatas[temp + 3] == 0xFD)
                    {
                        // Big-endian block number: 0x01 and 0x02 give 258. Offset 4 of the header
                        // is skipped.
                        Number = RawDatas[temp + 5] * 256 + RawDatas[temp + 6];
                        temp += 7;
                        while (temp < RawDatas.Length)
                        {
                            if (RawDatas[temp] == 0xFB && RawDatas[temp + 1] == 0xFB && RawDatas[temp + 2] == 0xFB && RawDatas[temp + 3] == 0xFB)
                                break;
                            FlowChartContent.PosData posData = new FlowChartContent.PosData();
                            posData.number = -1;
                            posData.Loop_Time = -1;
                            posData.Is_Loop_Start = false;
                            posData.Is_Loop_End = false;
                            posData.Delay = -1;
                            posData.Speed = -1;
                            posData.Pos = new int[24];
                            posData.number = Number;
                            if (RawDatas[temp] != 0)
                            {
                                if (RawDatas[temp] > 128)
                                {
                                    // Unlike TranslateUsbData, every marker above 128 sets
                                    // Is_Loop_Start here, not just the first of a run.
                                    posData.Is_Loop_Start = true;
                                    posData.Loop_Time = RawDatas[temp] - 128;
                                }
                                else
                                {
                                    posData.Is_Loop_End = true;
                                    posData.Loop_Time = RawDatas[temp];
                                }
                            }

                            temp += 1;
                            int sign1, sign2, sign3;
                            int[] pos;
                            sign1 = RawDatas[temp];
                            sign2 = RawDatas[temp + 1];
                            sign3 = RawDatas[temp + 2];
                            pos = new int[24];
                            for (int j = 0; j < 24; j++)
                            {
                                pos[j] = RawDatas[temp + j + 3];
                            }
                            for (int j = 0; j < 8; j++)
                            {
                                int temp3 = sign1 & (int)Math.Pow(2, 7 - j);
                                if (temp3 != 0)
                                    pos[j] = pos[j] * (-1);
                            }
                            for (int j = 0; j < 8; j++)
                            {
                                int temp3 = sign2 & (int)Math.Pow(2, 7 - j);
                                if (temp3 != 0)
                                    pos[j + 8] = pos[j + 8] * (-1);
                            }
                            for (int j = 0; j < 8; j++)
                            {
                                int temp3 = sign3 & (int)Math.Pow(2, 7 - j);
                                if (temp3 != 0)
                                    pos[j + 16] = pos[j + 16] * (-1);
                            }
                            // The masks were read relative to the earlier cursor, so the cursor
                            // moves past them only now, then past the 24 magnitudes.
                            temp += 3;
                            for (int j = 0; j < 24; j++)
                            {
                                posData.Pos[j] = pos[j];
                            }
                            temp += 24;
                            posData.Speed = RawDatas[temp];
                            temp = temp + 1;
                            posData.Delay = RawDatas[temp];
                            temp++;
                            int Num_Music = -1;
                            // Same music rule as TranslateUsbData, with 0xfb and 0xfc being 251
                            // and 252.
                            if ((RawDatas[temp] != 0xfb) && (RawDatas[temp + 1] != 0xfb) && (RawDatas[temp] != 0xfc) && (RawDatas[temp + 1] != 0xfc))
                            {
                                Num_Music = RawDatas[temp] * 256 + RawDatas[temp + 1];
                                posData.Music_State = 2;
                            }
                            else
                            {
                                if (RawDatas[temp] == 0xfb && RawDatas[temp + 1] == 0xfb)
                                    posData.Music_State = 4;
                                else if (RawDatas[temp] == 0xfc && RawDatas[temp + 1] == 0xfc)
                                    posData.Music_State = 3;
                            }
                            posData.Music_Number = Num_Music;
                            // Steps over both music values to reach the next record or the closing
                            // 0xFB run.
                            temp++;
                            temp++;
                            posCollection.Add(posData);
                        }
                    }
                }


            }
            Up_Load_Datas = new FlowChartContent.PosData[posCollection.Count];
            for (int i = 0; i < posCollection.Count; i++)
            {
                Up_Load_Datas[i] = posCollection[i];
            }
        }

        private void Option_All_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void Option_Spiecify_Checked(object sender, RoutedEventArgs e)
        {

        }
        

        /// <summary>
        /// Each call flips the combo box: an enabled box loses its selection and is disabled, which
        /// the all-mode branch of Button_DownLoad_Click requires, and a disabled box is enabled
        /// again.
        /// </summary>
        private void AllCheck_Checked(object sender, RoutedEventArgs e)
        {
            if (ActionCombo.IsEnabled)
            {
                ActionCombo.SelectedIndex = -1;
                ActionCombo.IsEnabled = false;
            }
            else
            {
                ActionCombo.IsEnabled = true;
            }
        }

    }
}
