using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using HidSharp;

namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Closes the default-selection panel and opens the primal position editor as a modal
        /// dialog on iStream, passing Proof_Positions in two argument slots. The outcome is read
        /// only after ShowDialog returns.
        /// </summary>
        private void SetDefaultPosImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DefaultSelectGrid.Visibility = System.Windows.Visibility.Collapsed;
            PrimalPositionEditWindow PPEW = new PrimalPositionEditWindow(iStream,this.Proof_Positions,true,this.Proof_Positions,0,0);
            PPEW.ShowDialog();
            // Proof_Positions is replaced only when the editor reports no error, so a failed edit
            // keeps the previous proof values.
            if (!PPEW.IsError)
            {
                Proof_Positions = PPEW.Downloaded_Primal_Positions;
            }
            else
            {
                // Error path: hide the cover board, disconnect, then show message 1. The jeep,
                // walk and position-editor exit handlers below handle errors the same way.
                Coverboard.Visibility = System.Windows.Visibility.Collapsed;
                disconnect();
                ShowMessage(1);
            }
        }

        /// <summary>
        /// Opens the clear-positions dialog on the current stream and blocks until it closes.
        /// Nothing is read back from it.
        /// </summary>
        private void ClearPosImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClearPosWindow c = new ClearPosWindow(this.iStream);
            c.ShowDialog();

        }

        private void NumberSet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The robots are numbered over the serial port that Com_Connect opens and hands back.
            Com_Connect c = new Com_Connect();
            c.ShowDialog();
            // Com_Port is used only when the connection dialog was not cancelled. It is closed
            // right after NumberSetWindow returns, so the numbering window must finish all of its
            // port work before its ShowDialog comes back.
            if (!c.Is_Cannceled)
            {
                NumberSetWindow n = new NumberSetWindow(c.Com_Port);
                n.ShowDialog();
                c.Com_Port.Close();
            }
        }

        /// <summary>
        /// Leaving the workspace cancels every pointer gesture still in progress: a half-drawn
        /// connection, a loop connection and a drag. Each block resets only its own flags.
        /// </summary>
        private void WorkSpace_MouseLeave(object sender, MouseEventArgs e)
        {
            //如果正在连线
            if (LastStroke != null)
            {
                // The unfinished stroke comes out of the ink collection and its reference is
                // dropped, so later checks of LastStroke see null.
                WorkSpace.Strokes.Remove(LastStroke);
                LastStroke = null;
                Is_Connecting = false;
                _toConnetct = false;
            }
            //正常结束连线
            if (Is_Connecting)
            {
                // Covers a connection that is flagged but has no stroke yet. If the block above
                // ran, Is_Connecting is already false and this block is skipped.
                Is_Connecting = false;
                _toConnetct = false;
            }
            //正在循环连线
            if (_isLoopConnecting)
            {
                _isLoopConnecting = false;
                _toLoopConnect = false;
                WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                Last_Loop_Stroke = null;
            }
            //鼠标拖动
            if (_isdropping)
            {
                // Clears both drag flags, the drag target and the move type, so no move carries
                // over when the pointer comes back.
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
        }

        /// <summary>
        /// An entry that was never confirmed with Return is thrown away on focus loss, and the box
        /// goes back to the current number's name.
        /// </summary>
        private void JumpToNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            JumpToNumber.Text = NumberNow.Text;
        }

        /// <summary>
        /// Return switches the workspace to the number whose name matches the typed text, after
        /// saving the current contents under Last_Button_Num. Space is swallowed here, and
        /// TextChanged strips spaces, so names cannot contain them.
        /// </summary>
        private void JumpToNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)//回车确认
            {
                // Spaces are removed so the text can match names in NameDict, which were stored
                // without spaces.
                string T_String = JumpToNumber.Text.Replace(" ", "");
                // Saving phase: a workspace with children is stored as a snapshot, and an empty
                // one deletes the stored entry for that number.
                if (WorkSpace.Children.Count != 0)
                {
                    //如果之前已有，删除
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        // Dictionary.Add throws on an existing key, so the old entry is removed
                        // before the new one is added.
                        Works.Remove(Last_Button_Num);
                    }
                    //创建该数字的硬件图像数组，并保存当前数字的图像内容
                    Works.Add(Last_Button_Num, new UIElement[WorkSpace.Children.Count]);
                    // Copies the child element references into an array sized to Children.Count,
                    // then clears the workspace. A WPF element can have only one parent panel, so
                    // clearing is what lets these same elements be added back later.
                    WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                    WorkSpace.Children.Clear();
                    //创建线数组并保存线
                    if (Works_Strokes.ContainsKey(Last_Button_Num))
                    {
                        Works_Strokes.Remove(Last_Button_Num);
                    }
                    Works_Strokes.Add(Last_Button_Num, new Stroke[WorkSpace.Strokes.Count]);
                    WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                    WorkSpace.Strokes.Clear();
                    // A number that already has a name keeps it. Only a number seen for the first
                    // time takes the text now shown in NumberNow.
                    if (!NameDict.ContainsKey(Last_Button_Num))
                    {
                        NameDict.Add(Last_Button_Num, NumberNow.Text);
                    }

                }
                else
                {
                    // Emptying a number's workspace removes it from all four dictionaries, so it
                    // gets no button when the list is rebuilt below.
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Remove(Last_Button_Num);
                        Start_AR.Remove(Last_Button_Num);
                        Works_Strokes.Remove(Last_Button_Num);
                        NameDict.Remove(Last_Button_Num);
                    }

                }

                //寻找选中的数字，显示硬件图像
                int Target_N = -1;
                // Name lookup. If several numbers share a name, only the first match met during
                // dictionary enumeration can be reached this way.
                if (NameDict.ContainsValue(T_String))
                {
                    foreach (KeyValuePair<int, string> ks in NameDict)
                    {
                        if (ks.Value.Equals(T_String))
                        {
                            Target_N = ks.Key;
                            break;
                        }

                    }


                }
                else
                {
                    Target_N = GetCurrentNumber();
                }

                if (Works.ContainsKey(Target_N))
                {
                    // Restores the saved element references into the now empty workspace, skipping
                    // null slots.
                    foreach (UIElement U in Works[Target_N])
                    {
                        if (U != null)
                        {
                            WorkSpace.Children.Add(U);
                        }

                    }

                }


                // Strokes are restored separately from elements because the ink canvas keeps them
                // in their own collection.
                if (Works_Strokes.ContainsKey(Target_N))
                {
                    foreach (Stroke U in Works_Strokes[Target_N])
                    {
                        if (U != null)
                        {
                            WorkSpace.Strokes.Add(U);
                        }

                    }
                }

                //存储当前按钮编号
                Last_Button_Num = Target_N;
                // The name shown is the typed text, even when the lookup above fell back to a new
                // number.
                NumberNow.Text = T_String;
                JumpToNumber.Text = T_String;
                // Rebuilds the side buttons from Works.Keys, so only numbers with saved content
                // get one. A number being edited for the first time has no button until it is
                // switched away from. Every key in Works needs a NameDict entry, or the indexer
                // below throws KeyNotFoundException.
                NumberContainer.Children.Clear();
                //添加右侧编号按钮
                foreach (int i in Works.Keys)
                {
                    NumberControl currentNumber = new NumberControl(NameDict[i], i);
                    currentNumber.NameChangedEvent += currentNumber_NameChangedEvent;
                    currentNumber.MouseLeftButtonUp += currentNumber_MouseLeftButtonUp;

                    ContextMenu ContextMenu_EditAction = new ContextMenu();
                    MenuItem Menu_Rename = new MenuItem();
                    Menu_Rename.Header = "重命名";
                    Menu_Rename.Click += NumberControlRename;
                    // The Tag holds the number, which tells the shared rename and delete handlers
                    // which entry the menu belongs to.
                    Menu_Rename.Tag = i;
                    ContextMenu_EditAction.Items.Add(Menu_Rename);
                    MenuItem Menu_Delete = new MenuItem();
                    Menu_Delete.Header = "删除";
                    Menu_Delete.Click += NumberControlDelete;
                    Menu_Delete.Tag = i;
                    ContextMenu_EditAction.Items.Add(Menu_Delete);
                    currentNumber.ContextMenu = ContextMenu_EditAction;
                    NumberContainer.Children.Add(currentNumber);
                }

            }
            else if (e.Key == Key.Space)
            {
                // Marking Space as handled stops it from reaching the text box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Normalises the box on every edit: spaces are removed and the text is cut to 25
        /// characters. For example, a 30-character paste keeps its first 25. Running the handler
        /// again on normalised text changes nothing more.
        /// </summary>
        private void JumpToNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str = JumpToNumber.Text.Replace(" ", "");
            if (str.Length > 25)
            {
                str = str.Substring(0, 25);
            }
            JumpToNumber.Text = str;
        }

        /// <summary>
        /// Runs the same save-then-switch sequence as Return in JumpToNumber_KeyDown. Here the
        /// target is the clicked control's number, and clicking the number already shown does
        /// nothing.
        /// </summary>
        private void currentNumber_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            NumberControl NC = sender as NumberControl;
            if (Last_Button_Num != NC.GetNumber())
            {
                int T_N = NC.GetNumber();

                //保存上一按钮的工程内容
                if (WorkSpace.Children.Count != 0)
                {
                    //如果之前已有，删除
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Remove(Last_Button_Num);
                    }
                    Works.Add(Last_Button_Num, new UIElement[WorkSpace.Children.Count]);
                    WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                    WorkSpace.Children.Clear();
                    //创建线数组并保存线
                    if (Works_Strokes.ContainsKey(Last_Button_Num))
                    {
                        Works_Strokes.Remove(Last_Button_Num);
                    }
                    Works_Strokes.Add(Last_Button_Num, new Stroke[WorkSpace.Strokes.Count]);
                    WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                    WorkSpace.Strokes.Clear();
                    if (!NameDict.ContainsKey(Last_Button_Num))
                    {
                        NameDict.Add(Last_Button_Num, NumberNow.Text);
                    }

                }
                else
                {
                    // Switching away from an empty workspace drops the previous number from every
                    // dictionary.
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Remove(Last_Button_Num);
                        Start_AR.Remove(Last_Button_Num);
                        Works_Strokes.Remove(Last_Button_Num);
                        NameDict.Remove(Last_Button_Num);
                    }

                }

                //显示选中的编号对应的工程内容
                if (Works.ContainsKey(T_N))
                {
                    foreach (UIElement U in Works[T_N])
                    {
                        if (U != null)
                        {
                            WorkSpace.Children.Add(U);
                        }

                    }
                }
                if (Works_Strokes.ContainsKey(T_N))
                {
                    foreach (Stroke U in Works_Strokes[T_N])
                    {
                        if (U != null)
                        {
                            WorkSpace.Strokes.Add(U);
                        }

                    }
                }

                //存储当前按钮编号
                Last_Button_Num = T_N;
                // T_N differs from Last_Button_Num, so the removal above cannot have deleted its
                // name.
                NumberNow.Text = NameDict[T_N];
                JumpToNumber.Text = NameDict[T_N];
                NumberContainer.Children.Clear();
                //添加右侧编号按钮
                foreach (int i in Works.Keys)
                {
                    NumberControl currentNumber = new NumberControl(NameDict[i], i);
                    currentNumber.NameChangedEvent += currentNumber_NameChangedEvent;
                    currentNumber.MouseLeftButtonUp += currentNumber_MouseLeftButtonUp;

                    ContextMenu ContextMenu_EditAction = new ContextMenu();
                    MenuItem Menu_Rename = new MenuItem();
                    Menu_Rename.Header = "重命名";
                    Menu_Rename.Click += NumberControlRename;
                    Menu_Rename.Tag = i;
                    ContextMenu_EditAction.Items.Add(Menu_Rename);
                    MenuItem Menu_Delete = new MenuItem();
                    Menu_Delete.Header = "删除";
                    Menu_Delete.Click += NumberControlDelete;
                    Menu_Delete.Tag = i;
                    ContextMenu_EditAction.Items.Add(Menu_Delete);
                    currentNumber.ContextMenu = ContextMenu_EditAction;
                    NumberContainer.Children.Add(currentNumber);
                }
            }
        }

        /// <summary>
        /// Handles the position editor closing, with e.Type choosing the action. Type 1 writes the
        /// edited positions into Current_Positions and into the selected block Current_PosItem,
        /// copies the speed, delay and music settings, and marks the block as set.
        /// </summary>
        private void PEC_ExitEvent(object sender, PositionEditControl.ExitEventArgs e)
        {
            if (e.Type == 1)
            {
                // Array.CopyTo at index 0 throws ArgumentException when a destination is shorter
                // than e.Positions, so both targets must be at least that long.
                e.Positions.CopyTo(Current_Positions, 0);

                e.Positions.CopyTo(Current_PosItem.Position, 0);


                Current_PosItem.Item_Speed = e.Speed;
                Current_PosItem.Item_Delay = e.Delay;
                Current_PosItem.Item_Music_State = e.MusicState;
                Current_PosItem.Item_Music_Number = e.MusicNumber;
                Current_PosItem._Is_Seted = true;
                Coverboard.Visibility = System.Windows.Visibility.Collapsed;
            }
            //直接退出
            else if (e.Type == 2)
            {
                // Keeps the edited positions as current but leaves Current_PosItem unchanged.
                e.Positions.CopyTo(Current_Positions, 0);
                Coverboard.Visibility = System.Windows.Visibility.Collapsed;
            }
            //添加动作
            else if (e.Type == 3)
            {
                // The new block takes the current ItemNumber, and the counter is then increased so
                // the next block gets a different number.
                ActionRectangle NewRect = new ActionRectangle(ItemNumber);
                ItemNumber++;
                // Each new block gets its own context menu, built in the same way with the same
                // shared click handlers.
                ContextMenu ContextMenu_EditAction = new ContextMenu();
                System.Windows.Media.Effects.DropShadowEffect DSE = new System.Windows.Media.Effects.DropShadowEffect();
                ContextMenu_EditAction.Effect = DSE;
                ContextMenu_EditAction.Opacity = 0.8;
                MenuItem Menu_Set = new MenuItem();
                Menu_Set.Header = "设为开始";
                Menu_Set.Click += new RoutedEventHandler(Menu_SetAsStart_Click);
                Separator xfg1 = new Separator();
                MenuItem Menu_Edit = new MenuItem();
                Menu_Edit.Header = "编辑动作";
                Menu_Edit.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                Separator xfg2 = new Separator();
                MenuItem Menu_Connet = new MenuItem();
                Menu_Connet.Header = "连接模块";
                Menu_Connet.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                Separator xfg3 = new Separator();
                MenuItem Menu_Delete = new MenuItem();
                Menu_Delete.Header = "删除模块";
                Menu_Delete.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                MenuItem Menu_ClearConnector = new MenuItem();
                Menu_ClearConnector.Header = "清除连接";
                Menu_ClearConnector.Click += new RoutedEventHandler(Clear_Connector_Click);
                MenuItem Menu_Copy = new MenuItem();
                Menu_Copy.Header = "复制";
                Menu_Copy.Click += new RoutedEventHandler(Menu_Copy_Click);
                Separator xfg4 = new Separator();
                ContextMenu_EditAction.Items.Add(Menu_Set);
                ContextMenu_EditAction.Items.Add(xfg1);
                ContextMenu_EditAction.Items.Add(Menu_Edit);
                ContextMenu_EditAction.Items.Add(xfg2);
                ContextMenu_EditAction.Items.Add(Menu_Connet);
                ContextMenu_EditAction.Items.Add(xfg3);
                ContextMenu_EditAction.Items.Add(Menu_Delete);
                ContextMenu_EditAction.Items.Add(Menu_ClearConnector);
                ContextMenu_EditAction.Items.Add(xfg4);
                ContextMenu_EditAction.Items.Add(Menu_Copy);
                NewRect.ContextMenu = ContextMenu_EditAction;
                // All of the block's mouse interaction goes through these seven handlers on the
                // window.
                NewRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                NewRect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                NewRect.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                NewRect.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                NewRect.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                NewRect.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
                NewRect.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);

                // The new block is given the edited positions and settings at once, so it starts
                // out marked as set.
                e.Positions.CopyTo(NewRect.Position, 0);


                NewRect.Item_Speed = e.Speed;
                NewRect.Item_Delay = e.Delay;
                NewRect.Item_Music_State = e.MusicState;
                NewRect.Item_Music_Number = e.MusicNumber;
                NewRect._Is_Seted = true;

                // Inserting at index 0 puts the block first among the children, so elements added
                // later draw on top of it unless a ZIndex says otherwise.
                WorkSpace.Children.Insert(0, NewRect);

                // The drop point comes from the minimap. Dragger's offset is scaled by the ratio
                // of workspace size to minimap size, half the viewer size is added, and a fixed
                // offset is subtracted. Example: top 10, workspace height 2000, minimap height 200
                // gives 100; viewer height 600 adds 300; minus 48 gives 352.
                double P_Y = Canvas.GetTop(Dragger) * WorkSpace.ActualHeight / MiniMap.ActualHeight + WorkspaceViewer.ActualHeight / 2 - 48;
                double P_X = Canvas.GetLeft(Dragger) * WorkSpace.ActualWidth / MiniMap.ActualWidth + WorkspaceViewer.ActualWidth / 2 - 27;
                InkCanvas.SetLeft(NewRect, P_X);
                InkCanvas.SetTop(NewRect, P_Y);


            }
            //断开链接
            else if (e.Type == 4)
            {
                // Of the four types, 1, 2 and 4 collapse the cover board, and type 3 leaves it
                // showing.
                Coverboard.Visibility = System.Windows.Visibility.Collapsed;
                this.disconnect();
                ShowMessage(1);
            }


        }

        private void CloseDefaultSelectGridMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DefaultSelectGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Only Mode_Code 1 opens the jeep editor. In any other mode the click just closes the
        /// selection panel.
        /// </summary>
        private void SetDefaultJJeepPosImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DefaultSelectGrid.Visibility = System.Windows.Visibility.Collapsed;
            if (this.Mode_Code == 1)
            {
                PrimalJeepPositionEditWindow PJPEW = new PrimalJeepPositionEditWindow(iStream,this.Proof_JeepPositions,true,this.Proof_JeepPositions,0,0);
                PJPEW.ShowDialog();
                if (!PJPEW.IsError)
                {
                    Proof_JeepPositions = PJPEW.Downloaded_Primal_Positions;
                }
                else
                {
                    Coverboard.Visibility = System.Windows.Visibility.Collapsed;
                    disconnect();
                    ShowMessage(1);
                }
            }
            
        }

        private void FreeModeBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The free-mode editor gets absolute values: each of the 24 entries is the current
            // offset plus its proof value, so current 5 and proof 90 give 95. Both arrays need at
            // least 24 entries.
            double[] temp1 = new double[24];
            for (int i = 0; i < 24; i++)
            {
                temp1[i] = Current_Positions[i] + Proof_Positions[i];
            }
            PEC.openFreeMode(iStream, temp1, Proof_Positions);
            // The cover board shown here stays until PEC_ExitEvent collapses it.
            Coverboard.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Only shows the selection panel. Each option handler collapses it again.
        /// </summary>
        private void SetDefaultImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DefaultSelectGrid.Visibility = System.Windows.Visibility.Visible;
        }

        private void OpenMenu_Completed(object sender, EventArgs e)
        {
            // The flag is set only when the opening animation finishes, so a click during the
            // animation does not start the close storyboard.
            Is_ConfigMenu_Opened = true;
        }

        private void SetDefaultWalkPosImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DefaultSelectGrid.Visibility = System.Windows.Visibility.Collapsed;
            // The walk editor uses the three-argument constructor: it edits Proof_WalkPositions
            // and also receives Proof_Positions.
            PrimalPositionEditWindow PPEW = new PrimalPositionEditWindow(iStream, this.Proof_WalkPositions, Proof_Positions);
            PPEW.ShowDialog();
            if (!PPEW.IsError)
            {
                Proof_WalkPositions = PPEW.Downloaded_Primal_Positions;
            }
            else
            {
                Coverboard.Visibility = System.Windows.Visibility.Collapsed;
                disconnect();
                ShowMessage(1);
            }
        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click anywhere on the root closes the config menu only while it is flagged open.
            // The flag is cleared at once, so more clicks during the close animation do not
            // restart it.
            if (Is_ConfigMenu_Opened)
            {
                Storyboard CloseMenu = this.FindResource("SettingClose") as Storyboard;
                CloseMenu.Completed += new EventHandler(CloseMenu_Completed);
                CloseMenu.Begin();
                Is_ConfigMenu_Opened = false;
            }
        }

        private void CloseMenu_Completed(object sender, EventArgs e)
        {
            Is_ConfigMenu_Opened = false;
        }

        /// <summary>
        /// Blocks the calling thread while isWorking is true, forcing a full garbage collection
        /// about once a second. The flag is checked before each sleep, so one more collection can
        /// run after it is cleared mid-sleep.
        /// </summary>
        private static void collect()
        {
            while (isWorking)
            {
                Thread.Sleep(1000);
                GC.Collect();
            }
        }
    }
}
