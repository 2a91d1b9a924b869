/*
 * Sends sequences of position frames to a device over a HidSharp stream, taken either from an .shr
 * file or from the workspace data passed in, for all numbers or for one chosen number. A download
 * click turns the poses into per-number frame lists with MakeUSBData, and then backgroundWorker1
 * runs off the UI thread. For each number it sends two name commands and then each frame. It waits
 * for a reply to each frame when the version date passed in is recent enough, and resends a
 * rejected frame. On success backgroundWorker2 completes and the finish panel is shown; an
 * exception from the sender instead puts its message in Connect_Label. Several fields are static,
 * so the stream, the version date, the all-or-one choice and the resend state are shared by every
 * instance of this window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.IO.Ports;
using System.IO;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using HidSharp;
namespace WPFPriviRel
{
	public partial class DownloadWindow : Window
    {
        #region Property
        /// <summary>
        /// Holds one number's frames: PosNumber selects the name sent before the frames, and Data
        /// holds the HID frames in send order.
        /// </summary>
        private class DownloadData
        {
            public byte[][] Data;
            /// <summary>
            /// -1 marks an entry not yet tied to a number; both constructors overwrite it.
            /// </summary>
            public int PosNumber = -1;
            public DownloadData(int _posNumber, byte[][] _data)
            {
                PosNumber = _posNumber;
                Data = _data;

            }
            /// <summary>
            /// Used while frames are still being gathered; MakeUSBData assigns Data once that
            /// number's run of poses ends.
            /// </summary>
            public DownloadData(int _posNumber)
            {
                PosNumber = _posNumber;

            }
        }
		/// <summary>
		/// Set only by the Cancel button; it is public, so the code that opened the window can read
		/// it after Close.
		/// </summary>
		public bool Is_Cannceled = false;
        /// <summary>
        /// Filled from Proof_Poses in the constructor, so that array may hold at most 24 values or
        /// CopyTo throws.
        /// </summary>
        static double[] Default_Position = new double[24];
        private static byte[][] OutputDatas;
        static Collection<string> DownloadDatas = new Collection<string>();
        static int TotalCount = 0;
        static int chosenNumber = -1;
        /// <summary>
        /// Filled by MakeUSBData and consumed in order by backgroundWorker1_DoWork; entries are
        /// appended here and never removed.
        /// </summary>
        private Collection<DownloadData> UsbDatas = new Collection<DownloadData>();
        private bool DownloadMode = false;
        private FlowChartContent.PosData[] Output_Workspace_Data = new FlowChartContent.PosData[1];
        private BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        private BackgroundWorker backgroundWorker2 = new BackgroundWorker();
        private static FlowChartContent.PosData[] Poses = new FlowChartContent.PosData[1];
        /// <summary>
        /// Shared by all instances; a null stream stops a download before the worker starts.
        /// </summary>
        private static HidSharp.HidStream iStream;
        /// <summary>
        /// The last new frame written, replayed unchanged while sendFailed is set, so a rejected
        /// frame is resent exactly as before.
        /// </summary>
        private static byte[] LastCMD = new byte[0];
        private SortedDictionary<int, string> NameDict = new SortedDictionary<int, string>();
        /// <summary>
        /// True selects every number in Output_Workspace_Data, false only the combo box choice; set
        /// by the two option handlers.
        /// </summary>
        private static bool isAll;
        private static bool sendFailed = false;
        private static System.IO.Ports.SerialPort _port;
        /// <summary>
        /// Compared in backgroundWorker1_DoWork with a fixed cutoff to decide whether the device
        /// answers each frame.
        /// </summary>
        static DateTime currentVersion;
        #endregion
        #region Construction

        public DownloadWindow()
        {
            this.InitializeComponent();

           
        }
        /// <summary>
        /// Every distinct number in WorkspaceData needs an entry in nameDict, because the combo box
        /// label is read with the indexer and a missing key throws. The dictionary is copied, so
        /// later changes to the caller's dictionary do not reach this window.
        /// </summary>
        public DownloadWindow(HidStream _Port, double[] Proof_Poses, FlowChartContent.PosData[] WorkspaceData,SortedDictionary<int,string> nameDict,DateTime versionDate)
        {
            this.InitializeComponent();

            currentVersion = versionDate;
            NameDict = new SortedDictionary<int,string>(nameDict);
            iStream = _Port;
            Proof_Poses.CopyTo(Default_Position, 0);


            // Collects each pose number once, then sorts them, so the combo box lists numbers in
            // ascending order whatever the order of WorkspaceData.
            Collection<int> usbnumbers = new Collection<int>();
            int lastNumber = -1;
            for(int i = 0; i < WorkspaceData.Length; i++)
            {
                if(!usbnumbers.Contains(WorkspaceData[i].number))
                {
                    usbnumbers.Add(WorkspaceData[i].number);
                }
            }
            usbnumbers = new Collection<int>(usbnumbers.OrderBy(n => n).ToList());
            foreach(int number in usbnumbers)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = NameDict[number];
                // The tag keeps the number itself; Button_DownLoad_Clicked parses it back to
                // filter the poses.
                item.Tag = number;
                Combo_Button.Items.Add(item);
            }

            // With a single workspace pose, the workspace options and the combo box are disabled
            // and Output_Workspace_Data keeps its initial one-element array, leaving file download
            // as the usable choice.
            if (WorkspaceData.Length==1)
            {
                Option_All.IsEnabled = false;
                Option_Spiecify.IsEnabled = false;

                Combo_Button.IsEnabled = false;
            }
            else
            {
                Output_Workspace_Data = WorkspaceData;
            }

            // Worker 1 sends the data and reports progress; worker 2 runs only after worker 1 ends
            // without an error, and its completion shows the finish panel.
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker2_RunWorkerCompleted); ;
        }

        /// <summary>
        /// Runs on the thread that started the worker, which is the UI thread here, so controls are
        /// set directly.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Complete_Grid.Visibility = Visibility.Visible;
            Connect_Progress_Grid.Visibility = Visibility.Hidden;
            Connect_Label.Text = "下载完成";

        }
        /// <summary>
        /// Does no work, so it completes at once and the finish panel appears right after the send.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {


           
        }

        #endregion

        #region Get data from Usb
        #endregion



        #region Downloading
        #endregion
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
			Is_Cannceled = true;
            this.Close();
        }
        private void FileDownload_Checked(object sender, RoutedEventArgs e)
        {
            DownloadMode = false;
            // The null check lets this handler run while the text box is not yet created, for
            // example during InitializeComponent; DownloadMode is still reset then.
            if (FileLoadPathtextbox != null)
            {
                FileLoadPathtextbox.IsEnabled = true;
                FileBrowserButton.IsEnabled = true;

                Combo_Button.IsEnabled = false;
            }


        }
        private void FileBrowser_Cilcked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog DownloadFileSelect = new OpenFileDialog();
            DownloadFileSelect.Filter = "shr Files(*.shr)|*.shr";
            DownloadFileSelect.Multiselect = false;
            DownloadFileSelect.Title = "打开";
            DownloadFileSelect.ShowDialog();
            // FileName stays empty when the dialog is closed without a choice, so the text box
            // keeps its earlier path.
            if (DownloadFileSelect.FileName != "")
            {
                FileLoadPathtextbox.Text = DownloadFileSelect.FileName;
            }
        }
        private void ButtonComplete_Clicked(object sender, RoutedEventArgs e)
        {

            this.Close();

        }

        private void Button_DownLoad_Clicked(object sender, RoutedEventArgs e)
        {
            Connect_Grid.Visibility = Visibility.Hidden;
            Connect_Progress_Grid.Visibility = Visibility.Visible;

            // DownloadMode false means file mode: the path is checked, the .shr file is loaded and
            // its names replace NameDict, so the name commands use the file's names.
            if (!DownloadMode)
            {
                Connect_Label.Text = "打开文件";
                OpenFileDialog DownloadFileSelect = new OpenFileDialog();
                string path = FileLoadPathtextbox.Text;
                DownloadFileSelect.FileName = path;
                // Only File.Exists actually tests the path; a missing or empty path shows a
                // message and closes the window without sending anything.
                if (!DownloadFileSelect.CheckFileExists || path == "" || !File.Exists(path))
                {
                    MessageBox.Show("There's No Such File Exist!");
                    this.Close();
                }
                else
                {
                    // Poses is replaced by the file's content, and NameDict is overwritten through
                    // the out parameter.
                    Poses = shrFileIO.SHRFileLoader(path,out NameDict);


                    Connect_Label.Text = "文件已打开";
                    if (iStream != null)
                    {
                        Connect_Label.Text = "开始下载";
                        // TotalCount receives the frame count, which the sender uses as the
                        // divisor for progress.
                        MakeUSBData(Poses, out TotalCount);
                        backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        MessageBox.Show("COM Port is Closed!");
                    }

                }
            }
            else
            {
                if (iStream != null)
                {
                    Connect_Label.Text = "开始下载";
                    if(isAll)
                    {
                        MakeUSBData(Output_Workspace_Data, out TotalCount);
                    }
                    else
                    {
                        // With no selection the download is not started and the choice view
                        // returns.
                        ComboBoxItem item = Combo_Button.SelectedItem as ComboBoxItem;
                        if (item == null)
                        {
                            Connect_Grid.Visibility = Visibility.Visible;
                            Connect_Progress_Grid.Visibility = Visibility.Hidden;
                            return;
                        }
                        // The tag holds the number stored by the constructor; MakeUSBData keeps
                        // only the poses with that number.
                        int chosenIndex = int.Parse(item.Tag.ToString());
                        MakeUSBData(Output_Workspace_Data, out TotalCount, chosenIndex);
                    }
                    backgroundWorker1.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// ProgressPercentage is i * 100 / TotalCount from the sender, so it reaches 100 on the
        /// last new frame.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Connect_ProgressBar.Value = e.ProgressPercentage;
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in backgroundWorker1_DoWork, such as the resend limit, arrives
            // here; its message replaces the label and the finish panel is never shown.
            if (e.Error != null)
            {
                Connect_Label.Text = e.Error.Message;
                return;
            }
            backgroundWorker2.RunWorkerAsync();
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
           
            // WorkerReportsProgress must be true before ReportProgress is called or
            // BackgroundWorker throws, which is why it is set here ahead of the loop.
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            // i counts frames sent for the first time across all numbers, so a single progress bar
            // covers the whole download. Example: 4 frames in total give 25, 50, 75 and 100.
            int i = 1;

            for (int dataIndex = 0; dataIndex < UsbDatas.Count; dataIndex++)
            {
                System.Threading.Thread.Sleep(50);
                // The name is encoded as GB2312; NameDict must hold an entry for every PosNumber
                // or the lookup throws.
                byte[] stBytes = System.Text.Encoding.GetEncoding("gb2312").GetBytes(NameDict[UsbDatas[dataIndex].PosNumber]);
                // The length byte covers the command byte, the name and the checksum, hence the +
                // 2. byte.Parse throws for a name longer than 253 encoded bytes.
                byte lenth = byte.Parse((stBytes.Length + 2).ToString());
                // Frame layout: 0x00, 0xFF, 0xFF, length, command, name bytes, checksum. Example:
                // a 2-byte name gives length 4 and an 8-byte frame with the checksum at index 7.
                byte[] cmds = new byte[4 + lenth];


                cmds[0] = 0x00;
                cmds[1] = 0xFF;
                cmds[2] = 0xFF;
                cmds[3] = lenth;
                cmds[4] = 0x07;
                int index = 0;
                for (; index < stBytes.Length; index++)
                {
                    cmds[5 + index] = stBytes[index];
                }
                // The checksum slot is the last byte, cmds[3 + lenth], which matches GetSum
                // summing from index 3 up to the byte before it.
                cmds[3 + lenth] = GetSum(cmds);



                // The replies to the two name commands are read but not checked; the reads and
                // short sleeps only pace the exchange.
                iStream.Write(cmds);//第一次询问通讯
                System.Threading.Thread.Sleep(50);
                byte[] response = iStream.Read();
                System.Threading.Thread.Sleep(50);

                // The same frame is resent with command 0x06. Lowering the command byte by one
                // lowers the sum by one, so decrementing the checksum keeps it right modulo 256,
                // with 0 wrapping to 255.
                cmds[4] = 0x06;
                cmds[3 + lenth]--;

                iStream.Write(cmds);//第二次询问通讯
                System.Threading.Thread.Sleep(50);
                response = iStream.Read();
                System.Threading.Thread.Sleep(50);


                int usbDataIndex = 0;
                int resends = 0;
                LastCMD = new byte[0];
                // A download that failed earlier may have left sendFailed set, so each sequence
                // starts with a first send.
                sendFailed = false;
                // The index advances only on a success reply, so a failing frame is resent until
                // the device accepts it. After 10 resends of one frame the download fails.
                while (usbDataIndex < UsbDatas[dataIndex].Data.Length)
                {

                    // A new frame advances progress and becomes LastCMD; a resend writes LastCMD
                    // again and does not advance progress.
                    if (!sendFailed)
                    {
                        iStream.Write(UsbDatas[dataIndex].Data[usbDataIndex]);
                        worker.ReportProgress(i * 100 / TotalCount);
                        i++;
                        LastCMD = UsbDatas[dataIndex].Data[usbDataIndex];
                    }
                    else
                    {
                        iStream.Write(LastCMD);
                       
                    }
                    // The 150 ms pause gives the device time to answer before the read below.
                    System.Threading.Thread.Sleep(150);

                    // CompareTo returns 0 or less when the cutoff is not later than
                    // currentVersion; only then is a reply read and checked, and otherwise each
                    // frame counts as sent without a read.
                    DateTime systemUpdateDate = new DateTime(2019,9,3);
                    int isSystemUpdate = systemUpdateDate.CompareTo(currentVersion);
                    if (isSystemUpdate<=0)
                    {
                        byte[] res = iStream.Read();
                        // Only 0 counts as success; no match (-1) and the two other known replies
                        // (-2, -3) all lead to a resend.
                        int getValue = GetResponseResult(res);
                        if (getValue != 0)
                        {
                            sendFailed = true;
                            if (++resends > 10)
                            {
                                throw new IOException("下载失败，请重新再试");
                            }
                        }
                        else
                        {
                            sendFailed = false;
                            resends = 0;
                            usbDataIndex++;
                        }
                    }
                    else
                    {
                        usbDataIndex++;
                    }
                    
                }
            }
        }
        /// <summary>
        /// Scans the reply for the marker 0xFF 0xFF 0x04 0x02 followed by three bytes and returns
        /// 0, -2 or -3 for the three known tails. It returns -1 when no known reply is found,
        /// including replies shorter than 7 bytes, and an unknown tail after a marker does not stop
        /// the scan. In each tail the last byte follows the GetSum rule over length, command and
        /// the two payload bytes, e.g. 0x04 + 0x02 + 0x4F + 0x4B = 0xA0.
        /// </summary>
        private int GetResponseResult(byte[] res)
        {
            int _result = -1;
            for (int index = 0; index < res.Length - 6; index++)
            {
                if (res[index] == 0xFF && res[index + 1] == 0xFF && res[index + 2] == 0x04 && res[index + 3] == 0x02)
                {
                    if (res[index + 4] == 0x4F && res[index + 5] == 0x4B && res[index + 6] == 0xA0)
                    {
                        _result = 0;
                        return _result;
                    }
                    else if (res[index + 4] == 0x4E && res[index + 5] == 0x4F && res[index + 6] == 0xA3)
                    {
                        _result = -2;
                        return _result;
                    }
                    else if (res[index + 4] == 0x45 && res[index + 5] == 0x52 && res[index + 6] == 0x9D)
                    {
                        _result = -3;
                        return _result;
                    }
                }
            }
            return _result;
        }

        /// <summary>
        /// Sums from the length byte at index 3 up to, but not including, the last byte, which is
        /// the checksum slot, and keeps the low 8 bits. Example: 00 FF FF 04 07 10 20 00 sums 0x04
        /// + 0x07 + 0x10 + 0x20 = 0x3B.
        /// </summary>
        private byte GetSum(byte[] createCMD)
        {
            long total = 0;
            for (int index = 3; index < createCMD.Length - 1; index++)
            {
                total += createCMD[index];
            }
            byte sum = (byte)(total % 256);
            return sum;
        }
        //用起始编号进行最小值约定，小于25必须创建25个
        private byte[][] MakeOutputData(FlowChartContent.PosData[] Poses, double[] def_Poses)
        {
            int arraryLenth = 0;
            for (int index = 0; index < Poses.Length; index++)
            {
                // arraryLenth ends as the largest number plus one, so numbers must be non-negative
                // to index the arrays below.
                if (Poses[index].number > arraryLenth - 1)
                {
                    arraryLenth = Poses[index].number + 1;
                }
            }
            if (arraryLenth < 25)
            {
                arraryLenth = 25;
            }
            bool[] headIndex = new bool[arraryLenth];
            int[] countEachSubArray = new int[arraryLenth];
            int jugeIndex = -1;
            string[][] countStr = new string[arraryLenth][];
            Collection<string> res = new Collection<string>();
            for (int index = 0; index < arraryLenth; index++)
            {
                countEachSubArray[index] = 0;
                headIndex[index] = false;
            }
            for (int index = 0; index < Poses.Length; index++)
            {
                // The count restarts whenever the number changes, so a number split into two runs
                // keeps only the count of its last run. Example: numbers 3, 3, 5 give count 2 for
                // 3 and 1 for 5.
                if (Poses[index].number != jugeIndex)
                {
                    jugeIndex = Poses[index].number;
                    countEachSubArray[jugeIndex] = 1;
                }
                else
                {
                    countEachSubArray[jugeIndex]++;
                }
            }
            jugeIndex = -1;
            int OutputCount = 0;
            for (int index = 0; index < arraryLenth; index++)
            {
                // A number with 2 or more poses reserves count + 2 slots for its head, frames and
                // tail; a number with a single pose gets no section at all. Example: counts 2 and
                // 3 reserve 4 + 5 = 9 slots.
                if (countEachSubArray[index] > 1)
                {
                    headIndex[index] = true;//标示数据段开始
                    countStr[index] = new string[100];
                    OutputCount += (countEachSubArray[index] + 2);//加入编辑数量，2
                }
                else
                {
                    headIndex[index] = false;
                    countStr[index] = new string[1];
                    countStr[index][0] = "";
                }
            }
            byte[][] output = new byte[OutputCount][];
            int _outputIndex = 0;
            jugeIndex = 0;
            bool isloop = false;
            int loopTime = 0;
            for (int index = 0; index < arraryLenth; index++)
            {
                jugeIndex = index;
                if (!headIndex[jugeIndex])
                {
                    continue;
                }
                output[_outputIndex] = new byte[5];
                output[_outputIndex][0] = 0xfd;
                output[_outputIndex][1] = 0xfd;
                output[_outputIndex][2] = 0xfe;
                output[_outputIndex][3] = (byte)(jugeIndex / 256);
                output[_outputIndex][4] = (byte)(jugeIndex % 256);
                _outputIndex++;//头
                for (int poseIndex = 0; poseIndex < Poses.Length; poseIndex++)
                {
                    if (jugeIndex != Poses[poseIndex].number)
                    {
                        continue;
                    }
                    output[_outputIndex] = new byte[36];
                    output[_outputIndex][0] = 0xfd;
                    output[_outputIndex][1] = 0x01;
                    output[_outputIndex][2] = (byte)(jugeIndex / 256);
                    output[_outputIndex][3] = (byte)(jugeIndex % 256);
                    //Single Pose Handel
                    if (!isloop)
                    {
                        output[_outputIndex][4] = 0x00;
                    }

                    // Loop byte: 0 outside a loop, Loop_Time + 128 at the loop start and on the
                    // poses inside, and Loop_Time alone at the loop end, after which it returns to
                    // 0. Example: Loop_Time 3 gives 131, 131, then 3. The loop state carries
                    // across numbers.
                    if (isloop && !Poses[poseIndex].Is_Loop_Start && !Poses[poseIndex].Is_Loop_End)
                    {
                        output[_outputIndex][4] = (byte)(loopTime + 128);
                    }

                    // A pose marked as both end and start is handled as an end first and then as a
                    // start, which leaves the loop open with its own Loop_Time.
                    if (Poses[poseIndex].Is_Loop_End)
                    {
                        isloop = false;
                        output[_outputIndex][4] = (byte)(loopTime);
                        loopTime = 0;
                    }
                    if (Poses[poseIndex].Is_Loop_Start)
                    {
                        isloop = true;
                        loopTime = Poses[poseIndex].Loop_Time;
                        output[_outputIndex][4] = (byte)(loopTime + 128);
                    }

                    // Sign bits: values 0 to 7 map to bits 7 down to 0 of the first byte, 8 to 15
                    // to the second byte, and 16 to 23 to the third. Each negative value is
                    // replaced by its magnitude in the pose's own Pos data. Example: Pos[0] = -30
                    // and Pos[9] = -5 give 0x80 and 0x40.
                    int _index3 = 0, _index2 = 0, _index1 = 0;
                    for (int posCount = 0; posCount < 24; posCount++)
                    {
                        if (posCount < 8)
                        {
                            if (Poses[poseIndex].Pos[posCount] < 0)
                            {
                                _index3 += (int)(Math.Pow(2, 7 - posCount));
                                Poses[poseIndex].Pos[posCount] *= -1;
                            }
                        }
                        if (posCount >= 8 && posCount < 16)
                        {
                            if (Poses[poseIndex].Pos[posCount] < 0)
                            {
                                _index2 += (int)(Math.Pow(2, 15 - posCount));
                                Poses[poseIndex].Pos[posCount] *= -1;
                            }
                        }
                        if (posCount >= 16)
                        {
                            if (Poses[poseIndex].Pos[posCount] < 0)
                            {
                                _index1 += (int)(Math.Pow(2, 23 - posCount));
                                Poses[poseIndex].Pos[posCount] *= -1;
                            }
                        }
                    }
                    output[_outputIndex][5] = (byte)_index3;
                    output[_outputIndex][6] = (byte)_index2;
                    output[_outputIndex][7] = (byte)_index1;
                    for (int posCount = 0; posCount < 24; posCount++)
                    {
                        // Each magnitude is stored in a single byte, so values are expected to lie
                        // in 0 to 255.
                        output[_outputIndex][posCount + 8] = (byte)Poses[poseIndex].Pos[posCount];

                    }
                    output[_outputIndex][32] = (byte)Poses[poseIndex].Speed;
                    output[_outputIndex][33] = (byte)Poses[poseIndex].Delay;
                    // Music state 2 stores Music_Number as its high and low byte, states 3 and 4
                    // store fixed marker pairs, and any other state leaves both bytes 0.
                    switch (Poses[poseIndex].Music_State)
                    {
                        case 2:                         
                            output[_outputIndex][34] = (byte)(Poses[poseIndex].Music_Number / 256);
                            output[_outputIndex][35] = (byte)(Poses[poseIndex].Music_Number % 256);
                            break;
                        case 3:      
                            output[_outputIndex][34] = 252;
                            output[_outputIndex][35] = 252;
                            break;
                        case 4:
                            output[_outputIndex][34] = 251;
                            output[_outputIndex][35] = 251;
                            break;
                    }                  
                    _outputIndex++;
                }
                // Closes the number's section.
                output[_outputIndex] = new byte[3];
                output[_outputIndex][0] = 0xfd;
                output[_outputIndex][1] = 0xfe;
                output[_outputIndex][2] = 0xfe;
                _outputIndex++;
            }
            // Fills any slots that were not reached with tail frames, so no entry of the returned
            // array is null.
            for (int index = _outputIndex; index < output.Length; index++)
            {
                output[index] = new byte[3];
                output[index][0] = 0xfd;
                output[index][1] = 0xfe;
                output[index][2] = 0xfe;
            }
            return output;
        }      
        #region USB
        /// <summary>
        /// Filters the poses, with selectedNumber -1 keeping all of them, then splits adjacent runs
        /// of the same number into DownloadData entries appended to UsbDatas. Each frame is a
        /// 34-byte command passed through UsbDataTransfer.DataToUSB. Poses should be ordered by
        /// number, since a number in two runs gives two entries, and at least one pose must pass
        /// the filter because the last entry is flushed through currentDevice after the loop.
        /// </summary>
        private void MakeUSBData(FlowChartContent.PosData[] Poses, out int PoseCount, int selectedNumber = -1)
        {
            PoseCount = 0;
            Collection<FlowChartContent.PosData> usbData = new Collection<FlowChartContent.PosData>();

            for (int index = 0; index < Poses.Length; index++)
            {

                if (selectedNumber != -1)
                {

                    if (Poses[index].number == selectedNumber)
                    {
                        usbData.Add(Poses[index]);
                    }
                }
                else
                {
                    usbData.Add(Poses[index]);
                }
            }
         

            int currentUsbNumber = -1;
            DownloadData currentDevice = null;
            Collection<byte[]> usbBytes = new Collection<byte[]>();
            bool isloop = false;
            int loopTime = -1;
            for (int index = 0; index < usbData.Count; index++)
            {
                // When the number changes, the previous entry takes the frames gathered so far and
                // the list is cleared for the new number.
                if (currentUsbNumber != usbData[index].number)
                {
                    if (currentDevice != null)
                    {
                        currentDevice.Data = new byte[usbBytes.Count][];
                        usbBytes.CopyTo(currentDevice.Data, 0);
                        UsbDatas.Add(currentDevice);
                        usbBytes.Clear();
                    }
                    currentUsbNumber = usbData[index].number;
                    currentDevice = new DownloadData(currentUsbNumber);

                }
                // Command layout: 0x22, 0x02, loop byte, three sign bytes, 24 magnitudes, speed,
                // delay and two music bytes; the loop and sign bytes follow the same rules as in
                // MakeOutputData.
                byte[] usbCommand = new byte[34];
                usbCommand[0] = 0x22;
                usbCommand[1] = 0x02;
                if (!isloop)
                {
                    usbCommand[2] = 0x00;
                }

                if (isloop && !usbData[index].Is_Loop_Start && !usbData[index].Is_Loop_End)
                {
                    usbCommand[2] = (byte)(loopTime + 128);
                }

                if (usbData[index].Is_Loop_End)
                {
                    isloop = false;
                    usbCommand[2] = (byte)(loopTime);
                    loopTime = 0;
                }
                if (usbData[index].Is_Loop_Start)
                {
                    isloop = true;
                    loopTime = usbData[index].Loop_Time;
                    usbCommand[2] = (byte)(loopTime + 128);
                }

                int _byteCmd1 = 0, _byteCmd2 = 0, _byteCmd3 = 0;
                for (int posCount = 0; posCount < 24; posCount++)
                {
                    if (posCount < 8)
                    {
                        if (usbData[index].Pos[posCount] < 0)
                        {
                            _byteCmd1 += (int)(Math.Pow(2, 7 - posCount));
                            // The pose's own Pos value becomes positive, so after this the signs
                            // survive only in the three sign bytes.
                            usbData[index].Pos[posCount] *= -1;
                        }
                    }
                    if (posCount >= 8 && posCount < 16)
                    {
                        if (usbData[index].Pos[posCount] < 0)
                        {
                            _byteCmd2 += (int)(Math.Pow(2, 15 - posCount));
                            usbData[index].Pos[posCount] *= -1;
                        }
                    }
                    if (posCount >= 16)
                    {
                        if (usbData[index].Pos[posCount] < 0)
                        {
                            _byteCmd3 += (int)(Math.Pow(2, 23 - posCount));
                            usbData[index].Pos[posCount] *= -1;
                        }
                    }
                }
                usbCommand[3] = (byte)_byteCmd1;
                usbCommand[4] = (byte)_byteCmd2;
                usbCommand[5] = (byte)_byteCmd3;
                for (int posCount = 0; posCount < 24; posCount++)
                {
                    usbCommand[posCount + 6] = (byte)usbData[index].Pos[posCount];
                }
                usbCommand[30] = (byte)usbData[index].Speed;
                usbCommand[31] = (byte)usbData[index].Delay;

               

                // States 1 and 2 both store Music_Number as its high and low byte, states 3 and 4
                // store fixed marker pairs, and other states leave both bytes 0. Example:
                // Music_Number 300 gives 1 and 44.
                switch (usbData[index].Music_State)
                {
                    case 1:
                        usbCommand[32] = (byte)(usbData[index].Music_Number/256);
                        usbCommand[33] = (byte)(usbData[index].Music_Number%256);
                        break;
                    case 2:
                        usbCommand[32] = (byte)(usbData[index].Music_Number / 256);
                        usbCommand[33] = (byte)(usbData[index].Music_Number % 256);
                        break;
                    case 3:
                        usbCommand[32] = 252;
                        usbCommand[33] = 252;
                        break;
                    case 4:
                        usbCommand[32] = 251;
                        usbCommand[33] = 251;
                        break;
                }
                usbBytes.Add(UsbDataTransfer.DataToUSB(usbCommand));
                // One count per frame, summed over all numbers, which becomes TotalCount.
                PoseCount++;
            }


            // Flushes the last number's frames, which the change check inside the loop never
            // reaches.
            currentDevice.Data = new byte[usbBytes.Count][];
            usbBytes.CopyTo(currentDevice.Data, 0);
            UsbDatas.Add(currentDevice);
            usbBytes.Clear();
        }

      

        /// <summary>
        /// Switches to workspace mode for one number; the number is chosen in the combo box and
        /// read when the download starts.
        /// </summary>
        private void Option_Spiecify_Checked(object sender, RoutedEventArgs e)
        {
            isAll = false;
            Combo_Button.IsEnabled = true;
            DownloadMode = true;
            FileLoadPathtextbox.IsEnabled = false;
            FileBrowserButton.IsEnabled = false;
        }

        /// <summary>
        /// Switches to workspace mode for all numbers and clears the combo selection; if the
        /// controls do not exist yet, only isAll is set.
        /// </summary>
        private void Option_All_Checked(object sender, RoutedEventArgs e)
        {
            isAll = true;
            if (Combo_Button != null)
            {
                Combo_Button.IsEnabled = false;
                Combo_Button.SelectedIndex = -1;
                DownloadMode = true;
                FileLoadPathtextbox.IsEnabled = false;
                FileBrowserButton.IsEnabled = false;
            }
        }

        #endregion
    }
}
