/*
 * Handles a flowchart window's sequence naming, saving to .shr files, USB HID connection and
 * download. Sequences are keyed by an integer number across NameDict (names), Works and
 * Works_Strokes (canvas elements and ink) and Start_AR (each sequence's start rectangle), while
 * Last_Button_Num is the one on the WorkSpace canvas. Saving and downloading both copy the canvas
 * back into these dictionaries, then walk each start rectangle's connector chain into a flat list
 * of PosData records. Connecting opens iStream and fills the Default and Proof position arrays,
 * and only then enables the buttons that write to that stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using WPFPriviRel;
using System.Windows.Threading;
using System.Threading;
using HidSharp;
using System.ComponentModel;

namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        #region 序列命名
        //当文本框中的序列名改变后执行的事件
        private void currentNumber_NameChangedEvent(object sender, NumberControl.NameChangedEventArgs e)
        {
            // An empty name brings up a message and ChangeName is called on the control; there is
            // no return, so the check below still runs with the same event data.
            NumberControl n = sender as NumberControl;
            if (e.Name == System.String.Empty)
            {
                MessageBox.Show("Illegal Name");
                n.ChangeName();
            }
            // Only an actual change is checked, so confirming the same name does nothing.
            // Uniqueness is tested against every stored value, and the name read back from the
            // control is what gets stored. Example: with NameDict {1:"wave", 2:"bow"}, renaming
            // control 2 to "wave" gives the duplicate message, while renaming it to "nod" sets
            // NameDict[2] to "nod" and the control's Tag to "nod".
            if (!e.OldName.Equals(e.Name))
            {
                if (NameDict.Values.Contains(n.GetName()))
                {
                    MessageBox.Show("Duplicate Name，Rename Please");
                    n.ChangeName();
                }
                else
                {
                    NameDict[n.GetNumber()] = n.GetName();
                    n.Tag = n.GetName();
                }
            }
        }
        //动作序列删除
        private void NumberControlDelete(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag must hold the sequence number as text, since int.Parse throws on
            // text that is not a number.
            MenuItem m = sender as MenuItem;
            int number = int.Parse(m.Tag.ToString());
            // The matching control's sequence is dropped from all four dictionaries and from the
            // container. The break is required: removing from Children while the foreach still
            // enumerates it would make the next step of the enumeration throw.
            foreach (NumberControl n in NumberContainer.Children)
            {
                if (n.GetNumber() == number)
                {
                    int numbAbort = n.GetNumber();
                    NameDict.Remove(numbAbort);
                    Works.Remove(numbAbort);
                    Start_AR.Remove(numbAbort);
                    Works_Strokes.Remove(numbAbort);
                    NumberContainer.Children.Remove(n);
                    break;
                }
            }
            // The canvas is replaced only when the deleted sequence is the one on it, and the
            // replacement is the sequence with the lowest remaining number. Example: NameDict keys
            // {2, 5, 9} with 2 shown and deleted leave {5, 9}, so Last_Button_Num becomes 5 and
            // both text boxes show NameDict[5].
            if (Last_Button_Num == number)
            {
                WorkSpace.Children.Clear();
                WorkSpace.Strokes.Clear();
                if (NameDict.Count > 0)
                {
                    Last_Button_Num = NameDict.Keys.Min();
                    NumberNow.Text = NameDict[NameDict.Keys.Min()];
                    JumpToNumber.Text = NameDict[NameDict.Keys.Min()];
                    // A named sequence that has no stored work, such as one opened from a file
                    // without records, simply shows an empty canvas.
                    if (Works.ContainsKey(NameDict.Keys.Min()))
                    {
                        foreach (UIElement e2 in Works[NameDict.Keys.Min()])
                        {
                            // Null slots in the stored element array are skipped when refilling
                            // the canvas.
                            if (e2 != null)
                            {
                                WorkSpace.Children.Add(e2);
                            }
                        }
                    }
                    // Strokes are restored the same way, only if the sequence has a stored stroke
                    // array.
                    if (Works_Strokes.ContainsKey(NameDict.Keys.Min()))
                    {
                        foreach (Stroke s in Works_Strokes[NameDict.Keys.Min()])
                        {
                            if (s != null)
                            {
                                WorkSpace.Strokes.Add(s);
                            }
                        }
                    }
                }
                else
                {
                    // With no sequences left, the view falls back to number 1 and the text "1",
                    // which has no NameDict entry until the save or download handler adds one from
                    // NumberNow.Text.
                    Last_Button_Num = 1;
                    NumberNow.Text = "1";
                    JumpToNumber.Text = "1";
                }
            }
        }
        //动作序列重命名
        private void NumberControlRename(object sender, RoutedEventArgs e)
        {
            // Finds the control by the number in the menu item's Tag, as NumberControlDelete does,
            // and asks it to change its name; the search stops at the first match.
            MenuItem m = sender as MenuItem;
            int number = int.Parse(m.Tag.ToString());
            foreach (NumberControl n in NumberContainer.Children)
            {
                if (n.GetNumber() == number)
                {
                    n.ChangeName();
                    break;
                }
            }
        }
        #endregion

        #region 文件保存下载(这部分内容可以共用代码）
        //将文件序列保存到SHR
        private void SaveFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The canvas is stored under Last_Button_Num before the dialog opens. A non-empty
            // canvas replaces the stored element and stroke arrays with copies of exactly the
            // canvas's size, so the 100-slot arrays added just before are overwritten at once. A
            // name is added from NumberNow.Text only if the number has none yet.
            if (WorkSpace.Children.Count != 0)
            {
                if (!Works.ContainsKey(Last_Button_Num))
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                if (!Works_Strokes.ContainsKey(Last_Button_Num))
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                if (!NameDict.ContainsKey(Last_Button_Num))
                {
                    NameDict.Add(Last_Button_Num, NumberNow.Text);
                }
            }
            else
            {
                // An empty canvas instead removes that sequence's stored work, start rectangle and
                // strokes, so it yields no records below; its NameDict entry stays.
                if (Works.ContainsKey(Last_Button_Num))
                {
                    Works.Remove(Last_Button_Num);
                    Start_AR.Remove(Last_Button_Num);
                    Works_Strokes.Remove(Last_Button_Num);
                }
            }
            SaveFileDialog dialog = new SaveFileDialog();  //声明一个保存文件对话框
            dialog.Filter = "shr Files(*.shr)|*.shr";  //设置文件类型
            dialog.Title = "Save File";  //对话框的标题
            // The dialog's return value is not checked; cancelling leaves FileName as the empty
            // string, which skips the whole save.
            dialog.ShowDialog();
            //如果选择了文件
            if (dialog.FileName != "")
            {
                int number = -1;
                Object lock_object = new Object();
                // pes starts as a one-slot array whose slot is null, and keeps that value if no
                // start rectangle is connected, because the copy at the bottom of the loop is
                // reached only by iterations that pass both continue checks.
                PosData[] pes = new PosData[1];
                Collection<PosData> data = new Collection<PosData>();
                // size is the highest key in Works plus one, raised to at least 25, and bounds
                // which Start_AR keys are visited. Example: Works keys {3, 40} give size 41 and
                // keys 0 to 40; keys {2} give 3, raised to 25, so keys 0 to 24.
                int size = 0;
                foreach (int i in Works.Keys)
                {
                    if (size < i)
                    {
                        size = i;
                    }
                }
                size++;
                if (size < 25)
                {
                    size = 25;
                }
                for (int i = 0; i < size; i++)
                {
                    // Sequences with no start rectangle, or whose start is not connected to
                    // anything, contribute no records.
                    if (!Start_AR.ContainsKey(i))
                    {
                        continue;
                    }
                    if (!Start_AR[i].Item_Connected)
                    {
                        continue;
                    }
                    if (Start_AR[i].Item_Connected)
                    {
                        number = Start_AR[i].Item_Belonged;
                        ActionRectangle nowAR = Start_AR[i];
                        // The start rectangle itself is the first record of its chain, and number,
                        // its Item_Belonged, is stamped on every record of that chain. Each joint
                        // value is the Position plus the matching Proof_Positions offset,
                        // truncated toward zero by the int cast: 10.7 plus 5 gives 15.7, stored as
                        // 15. Exactly 24 values are read, so both arrays need at least 24 entries.
                        PosData startposData = new PosData();
                        startposData.number = number;
                        startposData.Speed = Start_AR[i].Item_Speed;
                        startposData.Delay = Start_AR[i].Item_Delay;
                        startposData.Music_State = Start_AR[i].Item_Music_State;
                        startposData.Music_Number = Start_AR[i].Item_Music_Number;
                        startposData.Pos = new int[24];
                        for (int j = 0; j < 24; j++)
                        {
                            startposData.Pos[j] = (int)(Start_AR[i].Position[j] + Proof_Positions[j]);
                        }
                        data.Add(startposData);

                        // Follows the chain one connector at a time; only the two action-connector
                        // types and the two loop-connector types are handled, and the walk ends
                        // when the next connector has no child.
                        Connector thisConnector = nowAR._connect_to;
                        bool hasNext = true;
                        while (hasNext)
                        {
                            if (thisConnector.ConnectionType == ConnectorType.AB || thisConnector.ConnectionType == ConnectorType.EndNormal_AB)
                            {
                                // The child is cast with as, so an AB or EndNormal_AB connector is
                                // expected to hold an ActionRectangle.
                                ActionRectangle thisActionRectangle = thisConnector.Child as ActionRectangle;
                                PosData posData = new PosData();
                                posData.number = number;
                                posData.Speed = thisActionRectangle.Item_Speed;
                                posData.Delay = thisActionRectangle.Item_Delay;
                                posData.Music_State = thisActionRectangle.Item_Music_State;
                                posData.Music_Number = thisActionRectangle.Item_Music_Number;
                                posData.Pos = new int[24];
                                for (int j = 0; j < 24; j++)
                                {
                                    posData.Pos[j] = (int)(thisActionRectangle.Position[j] + Proof_Positions[j]);
                                }
                                // An action that is not set still takes a slot in the file as a
                                // placeholder with speed 30, delay 0, the Proof_Positions values
                                // as its pose and default music fields, so each step of the chain
                                // yields one record.
                                if (thisActionRectangle._Is_Seted)
                                {
                                    data.Add(posData);
                                }
                                else
                                {
                                    PosData newposData = new PosData();
                                    newposData.number = number;
                                    newposData.Speed = 30;
                                    newposData.Delay = 0;
                                    newposData.Pos = new int[24];
                                    for (int j = 0; j < 24; j++)
                                    {
                                        newposData.Pos[j] = (int)Proof_Positions[j];
                                    }
                                    data.Add(newposData);
                                }
                                // The walk ends after an action whose outgoing connector has no
                                // child; otherwise that connector is the next one examined.
                                if (thisActionRectangle._connect_to.Child == null)
                                {
                                    hasNext = false;
                                }
                                else
                                {
                                    thisConnector = thisActionRectangle._connect_to;
                                }
                            }
                            else if (thisConnector.ConnectionType == ConnectorType.OnlyEnd_Normal || thisConnector.ConnectionType == ConnectorType.OnlyEnd_Loop)
                            {
                                // A loop block is written only if the loop is set and Item_Content
                                // is at least two. Item_Content indexes PosesinLoop directly, so
                                // its first Item_Content slots are read as actions. With fewer
                                // than two items the loop adds nothing and the walk continues past
                                // it.
                                LoopItemVerLabView thisLoopItem = thisConnector.Child as LoopItemVerLabView;
                                if (thisLoopItem.Loop_Seted)
                                {
                                    int content = 0;
                                    content = thisLoopItem.Item_Content;
                                    if (content < 2)
                                    {
                                        if (thisLoopItem._connect_to.Child == null)
                                        {
                                            hasNext = false;
                                        }
                                        else
                                        {
                                            thisConnector = thisLoopItem._connect_to;
                                        }
                                    }
                                    else
                                    {
                                        // Every record in the loop carries Loop_Time equal to
                                        // Loop_Number; the first is marked Is_Loop_Start and the
                                        // last Is_Loop_End. Example: Item_Content 4 gives slot 0
                                        // as the start, slots 1 and 2 as plain loop records and
                                        // slot 3 as the end.
                                        int loop = thisLoopItem.Loop_Number;
                                        // The start record is written only when PosesinLoop holds
                                        // more than one slot; an unset item gets the same speed-30
                                        // placeholder as above, keeping its loop flags.
                                        if (thisLoopItem.PosesinLoop.Length > 1)
                                        {
                                            ActionRectangle hAction = thisLoopItem.PosesinLoop[0];
                                            PosData posData = new PosData();
                                            posData.number = number;
                                            posData.Speed = hAction.Item_Speed;
                                            posData.Delay = hAction.Item_Delay;
                                            posData.Music_State = hAction.Item_Music_State;
                                            posData.Music_Number = hAction.Item_Music_Number;
                                            posData.Pos = new int[24];
                                            posData.Loop_Time = loop;
                                            posData.Is_Loop_Start = true;
                                            for (int j = 0; j < 24; j++)
                                            {
                                                posData.Pos[j] = (int)(hAction.Position[j] + Proof_Positions[j]);
                                            }
                                            if (hAction._Is_Seted)
                                            {
                                                data.Add(posData);
                                            }
                                            else
                                            {
                                                PosData newposData = new PosData();
                                                newposData.number = number;
                                                newposData.Speed = 30;
                                                newposData.Delay = 0;
                                                newposData.Pos = new int[24];
                                                newposData.Loop_Time = loop;
                                                newposData.Is_Loop_Start = true;
                                                for (int j = 0; j < 24; j++)
                                                {
                                                    newposData.Pos[j] = (int)Proof_Positions[j];
                                                }
                                                data.Add(newposData);
                                            }
                                        }

                                        for (int j = 1; j < content - 1; j++)
                                        {
                                            ActionRectangle mAction = thisLoopItem.PosesinLoop[j];
                                            PosData posData = new PosData();
                                            posData.number = number;
                                            posData.Speed = mAction.Item_Speed;
                                            posData.Delay = mAction.Item_Delay;
                                            posData.Music_State = mAction.Item_Music_State;
                                            posData.Music_Number = mAction.Item_Music_Number;
                                            posData.Pos = new int[24];
                                            posData.Loop_Time = loop;
                                            for (int k = 0; k < 24; k++)
                                            {
                                                posData.Pos[k] = (int)(mAction.Position[k] + Proof_Positions[k]);
                                            }
                                            if (mAction._Is_Seted)
                                            {
                                                data.Add(posData);
                                            }
                                            else
                                            {
                                                PosData newposData = new PosData();
                                                newposData.number = number;
                                                newposData.Speed = 30;
                                                newposData.Delay = 0;
                                                newposData.Pos = new int[24];
                                                newposData.Loop_Time = loop;
                                                for (int k = 0; k < 24; k++)
                                                {
                                                    newposData.Pos[k] = (int)Proof_Positions[k];
                                                }
                                                data.Add(newposData);
                                            }
                                        }

                                        // The end record comes from slot Item_Content - 1, so with
                                        // two items it follows the start directly and the middle
                                        // loop above runs zero times.
                                        ActionRectangle endAction = thisLoopItem.PosesinLoop[content - 1];
                                        PosData endposData = new PosData();
                                        endposData.Is_Loop_End = true;
                                        endposData.number = number;
                                        endposData.Speed = endAction.Item_Speed;
                                        endposData.Delay = endAction.Item_Delay;
                                        endposData.Music_State = endAction.Item_Music_State;
                                        endposData.Music_Number = endAction.Item_Music_Number;
                                        endposData.Pos = new int[24];
                                        endposData.Loop_Time = loop;
                                        for (int k = 0; k < 24; k++)
                                        {
                                            endposData.Pos[k] = (int)(endAction.Position[k] + Proof_Positions[k]);
                                        }
                                        if (endAction._Is_Seted)
                                        {
                                            data.Add(endposData);
                                        }
                                        else
                                        {
                                            PosData newposData = new PosData();
                                            newposData.number = number;
                                            newposData.Speed = 30;
                                            newposData.Delay = 0;
                                            newposData.Pos = new int[24];
                                            newposData.Loop_Time = loop;
                                            newposData.Is_Loop_End = true;
                                            for (int k = 0; k < 24; k++)
                                            {
                                                newposData.Pos[k] = (int)Proof_Positions[k];
                                            }
                                            data.Add(newposData);
                                        }
                                        if (thisLoopItem._connect_to.Child == null)
                                        {
                                            hasNext = false;
                                        }
                                        else
                                        {
                                            thisConnector = thisLoopItem._connect_to;
                                        }
                                    }
                                }
                                else
                                {
                                    // An unset loop is passed over when it is connected onward.
                                    // Otherwise the walk ends here, and if exactly one record so
                                    // far carries the current key i as its number, the last record
                                    // added is removed.
                                    if (thisLoopItem.Item_Connected)
                                    {
                                        thisConnector = thisLoopItem._connect_to;
                                    }
                                    else
                                    {
                                        int i2 = 0;
                                        for (int j = 0; j < data.Count; j++)
                                        {
                                            if (data[j].number == i)
                                            {
                                                i2++;
                                            }
                                        }
                                        if (i2 == 1)
                                        {
                                            data.RemoveAt(data.Count - 1);
                                        }
                                        
                                        hasNext = false;
                                    }
                                }
                            }
                        }
                    }
                    // pes is rebuilt from all records gathered so far after every iteration that
                    // passes the continue checks, so after the last such iteration it holds every
                    // chain in order of sequence key.
                    pes = new PosData[data.Count];
                    for (int j = 0; j < data.Count; j++)
                    {
                        pes[j] = data[j];
                    }
                }
                // The records, chosen path, Proof_Positions and names go to
                // shrFileIO.SHRFileSaver; pes may still be the initial one-slot array described
                // above.
                shrFileIO.SHRFileSaver(pes, dialog.FileName, Proof_Positions, NameDict);
            }
        }
        #endregion


        #region USB连接部分
        /// <summary>
        /// On success the device's default arrays become the Proof arrays, which the save handler
        /// adds to every pose. ConnectRobotWithUSB assigns fresh arrays to all three Default fields
        /// through its out parameters, so those fields are replaced even when the connection fails.
        /// </summary>
        private void ConnectImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //连接硬件，读取默认值
            iStream = ConnectRobotWithUSB(out Default_Positions, out Default_JeepPositions, out Default_WalkPositions);
            if (iStream != null)
            {
                // CopyTo copies the values into the existing Proof arrays, so each must already
                // exist with at least 24 slots, and later edits to them leave the Default arrays
                // untouched.
                Default_Positions.CopyTo(Proof_Positions, 0);
                Default_JeepPositions.CopyTo(Proof_JeepPositions, 0);
                Default_WalkPositions.CopyTo(Proof_WalkPositions, 0);
                // The buttons that write to iStream become usable only here, and ConnectImg is
                // disabled so a second connection is not opened on top of this one.
                Is_Connected = true;
                DownloadImg.IsEnabled = true;
                ConnectImg.IsEnabled = false;
                DisconnectImg.IsEnabled = true;
                UpLoadImg.IsEnabled = true;
                ClearPosImg.IsEnabled = true;
                SetDefaultImg.IsEnabled = true;
                NumberSetImg.IsEnabled = true;
                FreeModeBtn.IsEnabled = true;
                USBModeImg.IsEnabled = true;
                ShowMessage(0);
            }
            else
            {
                ShowMessage(1);
            }
            
        }
        /// <summary>
        /// Shows the message grid; 0 selects the connection-success text and 1 the connection-error
        /// text, and any other value shows the grid with whatever text it held before.
        /// </summary>
        void ShowMessage(int type)
        {
            switch (type)
            {
                case 0:
                    MessageTitle.Text = "连接";
                    MessageContent.Text = "连接成功";
                    break;
                case 1:
                    MessageTitle.Text = "错误";
                    MessageContent.Text = "连接出错";
                    break;
            }
            WarningGrid.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Runs when HidSharp's local device list changes. While connected, it looks for any HID
        /// device matching the same vendor and product IDs used by ConnectRobotWithUSB, and if none
        /// is left it asks usbWorker to report progress.
        /// </summary>
        void Local_Changed(object sender, DeviceListChangedEventArgs e)
        {
            if (!Is_Connected)
            {
                return;
            }
            bool flag = false;
            var list = DeviceList.Local;
            foreach (HidDevice hidDevice in list.GetHidDevices().ToArray())
            {
                if (DeviceFilterHelper.MatchHidDevices(hidDevice, 0x0483, 0x5750, null, null))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                // ReportProgress makes the BackgroundWorker raise ProgressChanged on the context
                // it was started from, so disconnect is not called directly from the thread that
                // delivered the device-list change; ReportProgress throws if the worker was not
                // set to report progress.
                if(Is_Connected)
                {
                    usbWorker.ReportProgress(0);
                }
            }
        }

        private void usbWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Exceptions from disconnect are caught and written to the console, so a failed
                // teardown after unplugging does not escape the event handler.
                this.disconnect();
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        //检验是否可以和机器人连接，获得本身的的值
        HidStream ConnectRobotWithUSB(out double[] Default_Positions, out double[] Default_JeepPositions, out double[] default_WalkPositions)
        {
            // Opens each matching HID device and runs a handshake: a first command, then 64-byte
            // reads every 10 ms until one contains the byte 0x4F followed by 0x4B. Reports before
            // that one are kept in datagets and the ending one is not. The first three kept
            // reports fill the out arrays, and a second command returns a version string parsed
            // into currentVersionDate. The stream is returned only if flag ends at exactly 4, one
            // count for each parsed array plus one for the version; otherwise it is closed and
            // null is returned.
            HidStream iStream = null;
            // The out arrays are allocated before any device is searched, so callers always get
            // three 24-slot arrays, left at zero when nothing matches.
            Default_Positions = new double[24];
            Default_JeepPositions = new double[24];
            default_WalkPositions = new double[24];
            DeviceList list = DeviceList.Local;
            // flag is declared outside the device loop, so counts from more than one matching
            // device add together, and iStream ends as the stream from the last matching device.
            int flag = 0;
            foreach (HidDevice hidDevice in list.GetHidDevices().ToArray())
            {
                if (DeviceFilterHelper.MatchHidDevices(hidDevice, 0x0483, 0x5750, null, null))
                {
                    Console.WriteLine("find device");
                    DeviceStream stream;
                    // A device that cannot be opened is skipped; a failed first write or any
                    // failed read in the polling loop returns null at once.
                    if (hidDevice.TryOpen(out stream))
                    {
                        iStream = stream as HidStream;
                        byte[] dataSend = new byte[] { 0, 0xff, 0xff, 0x02, 0xF5, 0xF7 };
                        try
                        {
                            iStream.Write(dataSend);
                        }
                        catch (Exception ex)
                        {
                            return null;
                        }
                        bool stateFlag = true;
                        Collection<byte[]> datagets = new Collection<byte[]>();
                        // The one-second wait comes before polling starts; the loop exits only
                        // when the ending pair appears or a read throws.
                        Thread.Sleep(1000);
                        while (stateFlag)
                        {
                            Thread.Sleep(10);
                            byte[] data = new byte[64];
                            try
                            {
                                iStream.Read(data, 0, 64);
                            }
                            catch(Exception ex)
                            {
                                return null;
                            }

                            // The pair can sit anywhere from bytes 0 and 1 to bytes 62 and 63, and
                            // a report containing it ends the loop without being stored.
                            for (int i = 1; i < 64; i++)
                            {
                                if (data[i] == 0x4B && data[i - 1] == 0x4F)
                                {
                                    stateFlag = false;
                                }
                            }
                            if (stateFlag)
                            {
                                datagets.Add(data);
                            }
                        }
                        // datagets must hold at least three reports, since indexes 0, 1 and 2 are
                        // read. In each, a 0xff 0xff pair ending at an index i below 38 marks a
                        // block whose 24 values start at i + 3; the bound keeps the copy inside 64
                        // bytes, since i = 37 reads bytes 40 to 63. Array.Copy widens each byte to
                        // a double, so every default lies between 0 and 255, and each matching
                        // pair adds one to flag.
                        for (int i = 1; i < 64; i++)
                        {
                            if (datagets[0][i] == 0xff && datagets[0][i - 1] == 0xff && i < 38)
                            {
                                Array.Copy(datagets[0], i + 3, Default_Positions, 0, 24);
                                flag++;
                            }
                        }
                        for (int i = 1; i < 64; i++)
                        {
                            if (datagets[1][i] == 0xff && datagets[1][i - 1] == 0xff && i < 38)
                            {
                                Array.Copy(datagets[1], i + 3, Default_JeepPositions, 0, 24);
                                flag++;
                            }
                        }
                        for (int i = 1; i < 64; i++)
                        {
                            if (datagets[2][i] == 0xff && datagets[2][i - 1] == 0xff && i < 38)
                            {
                                Array.Copy(datagets[2], i + 3, default_WalkPositions, 0, 24);
                                flag++;
                            }
                        }
                        Thread.Sleep(100);
                        // After the position reports, a second command is sent and a single
                        // 64-byte report is read 100 ms later for the version.
                        byte[] senddata = new byte[] { 0, 0xff, 0xff, 0x02, 0xF8, 0xFA };
                        iStream.Write(senddata);
                        Thread.Sleep(100);
                        byte[] getdata = new byte[64];
                        iStream.Read(getdata);
                        for (int i = 1; i < 64; i++)
                        {
                            // At a 0xff 0xff pair the next byte is a length L; the L bytes
                            // starting with that length byte go to UsbDataTransfer.checkSum
                            // together with the byte right after them. When the check passes, the
                            // slice minus its first two bytes is decoded as GB2312 text. Example:
                            // L = 12 copies bytes i+1 to i+12, takes the check byte at i+13 and
                            // decodes 10 bytes.
                            if (getdata[i] == 0xff && getdata[i - 1] == 0xff)
                            {
                                int lenth = getdata[i + 1];
                                byte[] SendOutData = new byte[lenth];
                                Array.Copy(getdata, i + 1, SendOutData, 0, lenth);
                                bool checkFlag = UsbDataTransfer.checkSum(SendOutData, getdata[i + 1 + lenth]);
                                if (checkFlag)
                                {
                                    byte[] position = new byte[lenth - 2];
                                    Array.Copy(SendOutData, 2, position, 0, lenth - 2);
                                    string str = System.Text.Encoding.GetEncoding("gb2312").GetString(position);
                                    // The text is split on '-' into three parts. The first part
                                    // loses its first two characters and becomes the year, the
                                    // second is the month and the third the day. A parse or range
                                    // failure shows a message and adds nothing to flag.
                                    string[] datestr = str.Split('-');
                                    try
                                    {
                                        currentVersionDate = new DateTime(
                                            int.Parse(datestr[0].Substring(2)),
                                            int.Parse(datestr[1]),
                                            int.Parse(datestr[2]));
                                        flag++;
                                    }
                                    catch (Exception ex) {
                                        MessageBox.Show("获取版本信息错误，请再次连接");
                                    }
                                }
                            }
                        }
                        // Any count other than four closes the stream and returns null, including
                        // a count raised above four by a second 0xff 0xff pair in one report.
                        if (flag != 4)
                        {
                            iStream.Close();
                            Thread.Sleep(100);
                            iStream = null;
                        }
                    }
                }
            }
            return iStream;
        }

        /// <summary>
        /// Sends a 6-byte command, waits 100 ms, then tears down through disconnect; iStream must
        /// be open, and this button is enabled by the connect handler only after it opens.
        /// </summary>
        private void DisconnectImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            byte[] senddata = new byte[] { 0, 0xff, 0xff, 0x02, 0xF6, 0xF8 };
            iStream.Write(senddata);
            Thread.Sleep(100);
            disconnect();
        }

        /// <summary>
        /// Follows the same steps as the disconnect button with a different command, and also ends
        /// the connection through disconnect.
        /// </summary>
        private void USBModeImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            byte[] senddata = new byte[] { 0, 0xff, 0xff, 0x02, 0xF9, 0xFB };
            iStream.Write(senddata);
            Thread.Sleep(100);
            disconnect();
        }

        /// <summary>
        /// Before records are built, the canvas is stored back exactly as in the save handler, so
        /// the sequence on screen is included.
        /// </summary>
        private void DownloadImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (WorkSpace.Children.Count != 0)
            {
                if (!Works.ContainsKey(Last_Button_Num))
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                if (!Works_Strokes.ContainsKey(Last_Button_Num))
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                if (!NameDict.ContainsKey(Last_Button_Num))
                {
                    NameDict.Add(Last_Button_Num, NumberNow.Text);
                }
            }
            else
            {
                if (Works.ContainsKey(Last_Button_Num))
                {
                    Works.Remove(Last_Button_Num);
                    Start_AR.Remove(Last_Button_Num);
                    Works_Strokes.Remove(Last_Button_Num);
                }
            }
            // The chain walk follows the save handler's, with three differences: poses are the raw
            // Position values with no Proof_Positions offset, actions that are not set are left
            // out instead of replaced, and loops use only their set items.
            int number = -1;
            Object lock_object = new Object();
            // pes starts empty here, so a download with no connected start rectangle passes an
            // empty array.
            PosData[] pes = new PosData[0];
            Collection<PosData> data = new Collection<PosData>();
            int size = 0;
            foreach (int i in Works.Keys)
            {
                if (size < i)
                {
                    size = i;
                }
            }
            size++;
            if (size < 25)
            {
                size = 25;
            }
            for (int i = 0; i < size; i++)
            {
                if (!Start_AR.ContainsKey(i))
                {
                    continue;
                }
                if (!Start_AR[i].Item_Connected)
                {
                    continue;
                }
                if (Start_AR[i].Item_Connected)
                {
                    number = Start_AR[i].Item_Belonged;
                    ActionRectangle nowAR = Start_AR[i];
                    PosData startposData = new PosData();
                    startposData.number = number;
                    startposData.Speed = Start_AR[i].Item_Speed;
                    startposData.Delay = Start_AR[i].Item_Delay;
                    startposData.Music_State = Start_AR[i].Item_Music_State;
                    startposData.Music_Number = Start_AR[i].Item_Music_Number;
                    startposData.Pos = new int[24];
                    for (int j = 0; j < 24; j++)
                    {
                        startposData.Pos[j] = (int)Start_AR[i].Position[j];
                    }
                    data.Add(startposData);

                    Connector thisConnector = nowAR._connect_to;
                    bool hasNext = true;
                    while (hasNext)
                    {
                        if (thisConnector.ConnectionType == ConnectorType.AB || thisConnector.ConnectionType == ConnectorType.EndNormal_AB)
                        {
                            ActionRectangle thisActionRectangle = thisConnector.Child as ActionRectangle;
                            PosData posData = new PosData();
                            posData.number = number;
                            posData.Speed = thisActionRectangle.Item_Speed;
                            posData.Delay = thisActionRectangle.Item_Delay;
                            posData.Music_State = thisActionRectangle.Item_Music_State;
                            posData.Music_Number = thisActionRectangle.Item_Music_Number;
                            posData.Pos = new int[24];
                            for (int j = 0; j < 24; j++)
                            {
                                posData.Pos[j] = (int)thisActionRectangle.Position[j];
                            }
                            if (thisActionRectangle._Is_Seted)
                            {
                                data.Add(posData);
                            }
                            if (thisActionRectangle._connect_to.Child == null)
                            {
                                hasNext = false;
                            }
                            else
                            {
                                thisConnector = thisActionRectangle._connect_to;
                            }
                        }
                        else if (thisConnector.ConnectionType == ConnectorType.OnlyEnd_Normal || thisConnector.ConnectionType == ConnectorType.OnlyEnd_Loop)
                        {
                            LoopItemVerLabView thisLoopItem = thisConnector.Child as LoopItemVerLabView;
                            if (thisLoopItem.Loop_Seted)
                            {
                                int content = 0; //loop中动作数量
                                // content counts the non-null loop items that are set, and the
                                // indices below point into setActions, which holds just those.
                                Collection<ActionRectangle> setActions = new Collection<ActionRectangle>();
                                foreach (ActionRectangle a in thisLoopItem.PosesinLoop)
                                {
                                    if (a != null)
                                    {
                                        if (a._Is_Seted)
                                        {
                                            setActions.Add(a);
                                            content++;
                                        }
                                    }
                                }
                                // content counts only set items, so a loop of five slots with two
                                // set yields a start record and an end record and nothing in
                                // between; with fewer than two set items the loop is skipped.
                                if (content < 2)
                                {
                                    if (thisLoopItem._connect_to.Child == null)
                                    {
                                        hasNext = false;
                                    }
                                    else
                                    {
                                        thisConnector = thisLoopItem._connect_to;
                                    }
                                }
                                else
                                {
                                    int loop = thisLoopItem.Loop_Number;
                                    // The start record still depends on PosesinLoop having more
                                    // than one slot, while the middle and end records come from
                                    // setActions.
                                    if (thisLoopItem.PosesinLoop.Length > 1)
                                    {
                                        ActionRectangle hAction = setActions[0];
                                        PosData posData = new PosData();
                                        posData.number = number;
                                        posData.Speed = hAction.Item_Speed;
                                        posData.Delay = hAction.Item_Delay;
                                        posData.Music_State = hAction.Item_Music_State;
                                        posData.Music_Number = hAction.Item_Music_Number;
                                        posData.Pos = new int[24];
                                        posData.Loop_Time = loop;
                                        posData.Is_Loop_Start = true;
                                        for (int j = 0; j < 24; j++)
                                        {
                                            posData.Pos[j] = (int)hAction.Position[j];
                                        }
                                        if (hAction._Is_Seted)
                                        {
                                            data.Add(posData);
                                        }
                                    }

                                    for (int j = 1; j < content - 1; j++)
                                    {
                                        ActionRectangle mAction = setActions[j];
                                        PosData posData = new PosData();
                                        posData.number = number;
                                        posData.Speed = mAction.Item_Speed;
                                        posData.Delay = mAction.Item_Delay;
                                        posData.Music_State = mAction.Item_Music_State;
                                        posData.Music_Number = mAction.Item_Music_Number;
                                        posData.Pos = new int[24];
                                        posData.Loop_Time = loop;
                                        for (int k = 0; k < 24; k++)
                                        {
                                            posData.Pos[k] = (int)mAction.Position[k];
                                        }
                                        if (mAction._Is_Seted)
                                        {
                                            data.Add(posData);
                                        }
                                    }

                                    ActionRectangle endAction = setActions[content - 1];
                                    PosData endposData = new PosData();
                                    endposData.Is_Loop_End = true;
                                    endposData.number = number;
                                    endposData.Speed = endAction.Item_Speed;
                                    endposData.Delay = endAction.Item_Delay;
                                    endposData.Music_State = endAction.Item_Music_State;
                                    endposData.Music_Number = endAction.Item_Music_Number;
                                    endposData.Pos = new int[24];
                                    endposData.Loop_Time = loop;
                                    for (int k = 0; k < 24; k++)
                                    {
                                        endposData.Pos[k] = (int)endAction.Position[k];
                                    }
                                    if (endAction._Is_Seted)
                                    {
                                        data.Add(endposData);
                                    }
                                    if (thisLoopItem._connect_to.Child == null)
                                    {
                                        hasNext = false;
                                    }
                                    else
                                    {
                                        thisConnector = thisLoopItem._connect_to;
                                    }
                                }
                            }
                            else
                            {
                                // An unset loop is stepped over whenever it has a next child and
                                // otherwise ends the walk; unlike the save handler, no record is
                                // removed here.
                                if (thisLoopItem._connect_to.Child == null)
                                {
                                    hasNext = false;
                                }
                                else
                                {
                                    thisConnector = thisLoopItem._connect_to;
                                }
                            }
                        }
                    }
                }
                // As in the save handler, pes is refreshed after each iteration that passes the
                // continue checks.
                pes = new PosData[data.Count];
                for (int j = 0; j < data.Count; j++)
                {
                    pes[j] = data[j];
                }
            }

            //// Pop-up Download窗口
            DownloadWindow popWindow = new DownloadWindow(iStream, Proof_Positions, pes, NameDict, currentVersionDate);
            // The download window gets the open stream, Proof_Positions, the records, the names
            // and the version read at connect time, and ShowDialog blocks this window until it
            // closes.
            popWindow.ShowDialog();
        }
        #endregion
    }
}
