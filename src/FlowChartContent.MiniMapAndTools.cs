/*
 * Turns the flowchart of action blocks and loop containers into flat lists of PosData records, and
 * runs the minimap, the slide-out menus and the toolbar buttons of the editing window.
 * Menu_Save_Clicked and PositionDownLoad_Clicked both take each connected start block in Start_AR
 * and follow each block's _connect_to connector until the next connector has no Child. Saving adds
 * Proof_Positions to every channel, writes placeholders for unset blocks and passes the records to
 * shrFileIO.SHRFileSaver; the download walk keeps raw positions and drops unset blocks. The
 * minimap handlers share the Is_Dragging_Map flag: a press on Dragger sets it and captures the
 * mouse on MiniMap, mouse moves reposition Dragger and scroll WorkspaceViewer in proportion, and a
 * release or leave clears it. The left and top menus toggle through named Storyboard resources,
 * and the add-tool handlers create blocks with context menus and place them relative to the
 * visible area.
 */
namespace WPFPriviRel {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.IO.Ports;
    using HidSharp;
    using System.Collections.ObjectModel;
    
    /// <summary>
    /// Interaction logic for FlowChartContent.xaml
    /// </summary>
    public partial class FlowChartContent : System.Windows.Window {

        /// <summary>
        /// Asks for a target .shr path, then flattens every connected chain into one record list
        /// and saves it. Each start slot adds its first block, then the chain of action blocks and
        /// loop containers behind it, in slot order. All records of one chain carry the start
        /// block's Item_Belonged as their number.
        /// </summary>
        private void Menu_Save_Clicked(object sender, System.Windows.RoutedEventArgs e) {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();

            saveFileDialog.Filter = "shr Files(*.shr)|*.shr";

            saveFileDialog.Title = "保存shr文件";

            saveFileDialog.ShowDialog();

            // Cancelling the dialog leaves FileName empty, so nothing is built or written in that
            // case.
            if (saveFileDialog.FileName != "") {
                int position_number = -1;
                object o = new object();

                // Starts as a one-element array holding null. It is only replaced once a connected
                // start slot has been walked, so with no such slot the saver receives that single
                // null entry.
                PosData[] result = new PosData[1];

                // Shared by all 25 start slots, so records from later chains are appended after
                // those of earlier ones rather than starting a new list.
                Collection<PosData> resultCollection = new Collection<PosData>();
                for (int i = 0; i < 25; ++i) {
                    // Empty slots and start blocks with nothing connected after them add no
                    // records at all, not even their own first record.
                    if (Start_AR[i] == null) {
                        continue;
                    }
                    if (Start_AR[i].Item_Connected == false) {
                        continue;
                    }
                    if (Start_AR[i].Item_Connected) {
                        position_number = Start_AR[i].Item_Belonged;
                        ActionRectangle current_AR = Start_AR[i];

                        PosData firstPosData = new PosData();
                        firstPosData.number = position_number;
                        firstPosData.Speed = Start_AR[i].Item_Speed;
                        firstPosData.Delay = Start_AR[i].Item_Delay;
                        firstPosData.Music_State = Start_AR[i].Item_Music_State;
                        firstPosData.Music_Number = Start_AR[i].Item_Music_Number;

                        firstPosData.Pos = new int[24];

                        for (int j = 0; j < 24; ++j) {
                            // Each of the 24 channels is the block's own position plus the
                            // matching Proof_Positions entry. For example, 100 plus 5 gives 105,
                            // and any fraction in the sum is dropped by the cast.
                            firstPosData.Pos[j] = (int)(Start_AR[i].Position[j] + Proof_Positions[j]);
                        }

                        resultCollection.Add(firstPosData);
                        // From here on, the walk is driven by the connector type. The connector
                        // reached decides whether the next child is read as an ActionRectangle or
                        // as a LoopItemVerLabView.
                        Connector current_connector = current_AR._connect_to;

                        bool in_loop = true;

                        // Ends when a block's outgoing connector has no Child, or when an unset,
                        // unconnected loop container is reached. Each pass handles one block or
                        // one whole loop container.
                        while (in_loop) {
                            // These two connector types lead to a single action block.
                            if (current_connector.ConnectionType == ConnectorType.AB || current_connector.ConnectionType == ConnectorType.EndNormal_AB) {
                                ActionRectangle posInAction = current_connector.Child as ActionRectangle;

                                PosData actionData = new PosData();
                                actionData.number = position_number;
                                actionData.Speed = posInAction.Item_Speed;
                                actionData.Delay = posInAction.Item_Delay;
                                actionData.Music_State = posInAction.Item_Music_State;
                                actionData.Music_Number = posInAction.Item_Music_Number;

                                actionData.Pos = new int[24];

                                for (int j = 0; j < 24; ++j) {
                                    actionData.Pos[j] = (int)(posInAction.Position[j] + Proof_Positions[j]);
                                }

                                // An unset block still takes a slot in the output as a
                                // placeholder: speed 30, delay 0, music fields left at their
                                // defaults, and positions equal to Proof_Positions alone. This
                                // keeps the record count matching the number of blocks in the
                                // chain.
                                if (posInAction._Is_Seted) {
                                    resultCollection.Add(actionData);
                                }
                                else {
                                    PosData tempData = new PosData();
                                    tempData.number = position_number;
                                    tempData.Speed = 30;
                                    tempData.Delay = 0;
                                    tempData.Pos = new int[24];

                                    for (int j = 0; j < 24; ++j) {
                                        tempData.Pos[j] = (int)Proof_Positions[j];
                                    }

                                    resultCollection.Add(tempData);
                                }

                                // Reaching a block with nothing attached after it ends this chain.
                                // Otherwise the walk moves on to that block's outgoing connector.
                                if (posInAction._connect_to.Child == null) {
                                    in_loop = false;
                                }
                                else {
                                    current_connector = posInAction._connect_to;
                                }
                            }
                            else if (current_connector.ConnectionType == ConnectorType.OnlyEnd_Normal || current_connector.ConnectionType == ConnectorType.OnlyEnd_Loop) {
                                LoopItemVerLabView loop_item = current_connector.Child as LoopItemVerLabView;

                                // A set loop emits its poses as one group. The pose count comes
                                // from Item_Content, and the poses are read by index from
                                // PosesinLoop.
                                if (loop_item.Loop_Seted) {
                                    int loop_number_inloop = 0;//动作的数量
                                    loop_number_inloop = loop_item.Item_Content;
                                    
                                    // Fewer than two poses cannot form both a start and an end
                                    // marker, so the whole loop is skipped. The walk jumps
                                    // straight to the loop's outgoing connector, or stops if
                                    // nothing is attached there.
                                    if (loop_number_inloop < 2) {
                                        if (loop_item._connect_to.Child == null) {
                                            in_loop = false;
                                        }
                                        else {
                                            current_connector = loop_item._connect_to;
                                        }
                                        continue;
                                    }
                                    int loop_time = loop_item.Loop_Number;//循环次数

                                    // The first pose is flagged Is_Loop_Start and carries the loop
                                    // count. The placeholder built for an unset pose carries the
                                    // same flag, so the marker survives either way.
                                    if (loop_item.PosesinLoop.Length > 1) {
                                        ActionRectangle posInAction = loop_item.PosesinLoop[0];

                                        PosData actionData = new PosData();
                                        actionData.number = position_number;
                                        actionData.Speed = posInAction.Item_Speed;
                                        actionData.Delay = posInAction.Item_Delay;
                                        actionData.Music_State = posInAction.Item_Music_State;
                                        actionData.Music_Number = posInAction.Item_Music_Number;
                                        actionData.Pos = new int[24];
                                        actionData.Loop_Time = loop_time;
                                        actionData.Is_Loop_Start = true;

                                        for (int j = 0; j < 24; ++j) {
                                            actionData.Pos[j] = (int)(posInAction.Position[j] + Proof_Positions[j]);
                                        }

                                        if (posInAction._Is_Seted) {
                                            resultCollection.Add(actionData);
                                        }
                                        else {
                                            PosData tempData = new PosData();
                                            tempData.number = position_number;
                                            tempData.Speed = 30;
                                            tempData.Delay = 0;
                                            tempData.Pos = new int[24];
                                            tempData.Loop_Time = loop_time;
                                            tempData.Is_Loop_Start = true;
                                            for (int j = 0; j < 24; ++j) {
                                                tempData.Pos[j] = (int)Proof_Positions[j];
                                            }

                                            resultCollection.Add(tempData);
                                        }
                                    }
                                    // Only the inner poses are handled here, with indices 1
                                    // through count minus 2. With four poses, index 0 is the
                                    // start, indices 1 and 2 go through this loop, and index 3 is
                                    // the end.
                                    for (int i1 = 1; i1 < loop_number_inloop - 1; ++i1) {
                                        ActionRectangle posInAction = loop_item.PosesinLoop[i1];

                                        PosData actionData = new PosData();
                                        actionData.number = position_number;
                                        actionData.Speed = posInAction.Item_Speed;
                                        actionData.Delay = posInAction.Item_Delay;
                                        actionData.Music_State = posInAction.Item_Music_State;
                                        actionData.Music_Number = posInAction.Item_Music_Number;

                                        actionData.Pos = new int[24];
                                        actionData.Loop_Time = loop_time;
                                        for (int j = 0; j < 24; ++j) {
                                            actionData.Pos[j] = (int)(posInAction.Position[j] + Proof_Positions[j]);
                                        }

                                        if (posInAction._Is_Seted) {
                                            resultCollection.Add(actionData);
                                        }
                                        else {
                                            PosData tempData = new PosData();
                                            tempData.number = position_number;
                                            tempData.Speed = 30;
                                            tempData.Delay = 0;
                                            tempData.Pos = new int[24];
                                            tempData.Loop_Time = loop_time;
                                            for (int j = 0; j < 24; ++j) {
                                                tempData.Pos[j] = (int)Proof_Positions[j];
                                            }


                                            resultCollection.Add(tempData);
                                        }
                                    }

                                    // The last pose is flagged Is_Loop_End, closing the group that
                                    // the start marker opened. The loop count is repeated on every
                                    // record of the group.
                                    ActionRectangle end_posInAction = loop_item.PosesinLoop[loop_number_inloop - 1];

                                    PosData end_actionData = new PosData();
                                    end_actionData.Is_Loop_End = true;
                                    end_actionData.number = position_number;
                                    end_actionData.Speed = end_posInAction.Item_Speed;
                                    end_actionData.Delay = end_posInAction.Item_Delay;
                                    end_actionData.Music_State = end_posInAction.Item_Music_State;
                                    end_actionData.Music_Number = end_posInAction.Item_Music_Number;
                                    
                                    end_actionData.Pos = new int[24];
                                    end_actionData.Loop_Time = loop_time;
                                    for (int j = 0; j < 24; ++j) {
                                        end_actionData.Pos[j] = (int)(end_posInAction.Position[j] + Proof_Positions[j]);
                                    }

                                    // As with the start pose, an unset end pose still produces an
                                    // Is_Loop_End placeholder, so every emitted start marker is
                                    // matched by an end marker.
                                    if (end_posInAction._Is_Seted) {
                                        resultCollection.Add(end_actionData);
                                    }
                                    else {
                                        PosData tempData = new PosData();
                                        tempData.number = position_number;
                                        tempData.Speed = 30;
                                        tempData.Delay = 0;
                                        tempData.Pos = new int[24];
                                        tempData.Loop_Time = loop_time;
                                        tempData.Is_Loop_End = true;
                                        for (int j = 0; j < 24; ++j) {
                                            tempData.Pos[j] = (int)Proof_Positions[j];
                                        }

                                        resultCollection.Add(tempData);
                                    }

                                    if (loop_item._connect_to.Child == null) {
                                        in_loop = false;
                                    }
                                    else {
                                        current_connector = loop_item._connect_to;
                                    }
                                }
                                else {
                                    // An unset loop adds nothing. If it is connected, the walk
                                    // passes through it to the loop's outgoing connector.
                                    if (loop_item.Item_Connected) {
                                        current_connector = loop_item._connect_to;
                                    }
                                    else {
                                        // The chain ends at an unset loop with nothing after it.
                                        // Before stopping, the code counts the records whose
                                        // number equals the slot index i. When that count is
                                        // exactly one, it removes the most recently added record.
                                        int empty_count = 0;
                                        for (int j = 0; j < resultCollection.Count; ++j) {
                                            if (resultCollection[j].number == i) {
                                                ++empty_count;
                                            }
                                        }

                                        if (empty_count == 1) {
                                            resultCollection.RemoveAt(resultCollection.Count - 1);
                                        }

                                        in_loop = false;
                                    }
                                }

                            }

                        }
                        // Rebuilt from the whole shared collection after each chain. After the
                        // slot loop, the array therefore holds every chain's records in the order
                        // they were added.
                        result = new PosData[resultCollection.Count];
                        for (int j = 0; j < resultCollection.Count; ++j) {
                            result[j] = resultCollection[j];
                        }
                    }
                }

                // Proof_Positions and NameDict are passed alongside the records, whose positions
                // already include the Proof_Positions offsets.
                shrFileIO.SHRFileSaver(result, saveFileDialog.FileName, Proof_Positions, NameDict);
            }
        }

        /// <summary>
        /// Builds a record list from the same chain walk as saving, with three differences.
        /// Positions are the blocks' raw values without Proof_Positions. Unset action blocks are
        /// left out instead of being replaced by placeholders. Loop groups are built only from
        /// poses that are non-null and set.
        /// </summary>
        private void PositionDownLoad_Clicked(object sender, System.Windows.RoutedEventArgs e) {
            int position_number = -1;
            object o = new object();

            PosData[] result = new PosData[1];

            Collection<PosData> resultCollection = new Collection<PosData>();
            for (int i = 0; i < 25; ++i) {
                if (Start_AR[i] == null) {
                    continue;
                }
                if (Start_AR[i].Item_Connected == false) {
                    continue;
                }
                // Records are tagged with Item_Belonged of the start block, exactly as when
                // saving.
                if (Start_AR[i].Item_Connected) {
                    position_number = Start_AR[i].Item_Belonged;
                    ActionRectangle current_AR = Start_AR[i];

                    PosData firstPosData = new PosData();
                    firstPosData.number = position_number;
                    firstPosData.Speed = Start_AR[i].Item_Speed;
                    firstPosData.Delay = Start_AR[i].Item_Delay;
                    firstPosData.Music_State = Start_AR[i].Item_Music_State;
                    firstPosData.Music_Number = Start_AR[i].Item_Music_Number;

                    firstPosData.Pos = new int[24];

                    for (int j = 0; j < 24; ++j) {
                        // No Proof_Positions offset is added here. For example, a block position
                        // of 100 is kept as 100.
                        firstPosData.Pos[j] = (int)Start_AR[i].Position[j];
                    }

                    resultCollection.Add(firstPosData);
                    Connector current_connector = current_AR._connect_to;

                    bool in_loop = true;

                    while (in_loop) {
                        if (current_connector.ConnectionType == ConnectorType.AB || current_connector.ConnectionType == ConnectorType.EndNormal_AB) {
                            ActionRectangle posInAction = current_connector.Child as ActionRectangle;

                            PosData actionData = new PosData();
                            actionData.number = position_number;
                            actionData.Speed = posInAction.Item_Speed;
                            actionData.Delay = posInAction.Item_Delay;
                            actionData.Music_State = posInAction.Item_Music_State;
                            actionData.Music_Number = posInAction.Item_Music_Number;

                            actionData.Pos = new int[24];

                            for (int j = 0; j < 24; ++j) {
                                actionData.Pos[j] = (int)posInAction.Position[j];
                            }

                            // Unlike saving, an unset block adds no record. The walk still
                            // continues through the block's outgoing connector.
                            if (posInAction._Is_Seted) {
                                resultCollection.Add(actionData);
                            }

                            if (posInAction._connect_to.Child == null) {
                                in_loop = false;
                            }
                            else {
                                current_connector = posInAction._connect_to;
                            }
                        }
                        else if (current_connector.ConnectionType == ConnectorType.OnlyEnd_Normal || current_connector.ConnectionType == ConnectorType.OnlyEnd_Loop) {
                            LoopItemVerLabView loop_item = current_connector.Child as LoopItemVerLabView;

                            // For a set loop the count is not read from Item_Content. It is worked
                            // out from the poses themselves just below.
                            if (loop_item.Loop_Seted) {
                                int loop_number_inloop = 0;//动作的数量

                                // Only set, non-null poses are counted, and the indices used
                                // below point into set_poses, which holds just those poses in order.
                                Collection<ActionRectangle> set_poses = new Collection<ActionRectangle>();
                                foreach (ActionRectangle am in loop_item.PosesinLoop) {
                                    if (am != null) {
                                        if (am._Is_Seted) {
                                            set_poses.Add(am);
                                            ++loop_number_inloop;
                                        }
                                    }
                                }

                                // Needs at least two set poses to produce a start and an end
                                // marker. A loop with fewer set poses adds nothing, and the walk
                                // continues past it.
                                if (loop_number_inloop < 2) {
                                    if (loop_item._connect_to.Child == null) {
                                        in_loop = false;
                                    }
                                    else {
                                        current_connector = loop_item._connect_to;
                                    }
                                    continue;
                                }
                                int loop_time = loop_item.Loop_Number;//循环次数

                                // At least two poses were counted from PosesinLoop, so its Length
                                // is at least 2 at this point and the start pose is always
                                // emitted.
                                if (loop_item.PosesinLoop.Length > 1) {
                                    ActionRectangle posInAction = set_poses[0];

                                    PosData actionData = new PosData();
                                    actionData.number = position_number;
                                    actionData.Speed = posInAction.Item_Speed;
                                    actionData.Delay = posInAction.Item_Delay;
                                    actionData.Music_State = posInAction.Item_Music_State;
                                    actionData.Music_Number = posInAction.Item_Music_Number;
                                    actionData.Pos = new int[24];
                                    actionData.Loop_Time = loop_time;
                                    actionData.Is_Loop_Start = true;

                                    for (int j = 0; j < 24; ++j) {
                                        actionData.Pos[j] = (int)posInAction.Position[j];
                                    }

                                    if (posInAction._Is_Seted) {
                                        resultCollection.Add(actionData);
                                    }
                                }
                                // The inner set poses lie between the first and the last entry of
                                // set_poses. With three set poses, only index 1 goes through this
                                // loop.
                                for (int i1 = 1; i1 < loop_number_inloop - 1; ++i1) {
                                    ActionRectangle posInAction = set_poses[i1];

                                    PosData actionData = new PosData();
                                    actionData.number = position_number;
                                    actionData.Speed = posInAction.Item_Speed;
                                    actionData.Delay = posInAction.Item_Delay;
                                    actionData.Music_State = posInAction.Item_Music_State;
                                    actionData.Music_Number = posInAction.Item_Music_Number;

                                    actionData.Pos = new int[24];
                                    actionData.Loop_Time = loop_time;
                                    for (int j = 0; j < 24; ++j) {
                                        actionData.Pos[j] = (int)posInAction.Position[j];
                                    }

                                    if (posInAction._Is_Seted) {
                                        resultCollection.Add(actionData);
                                    }

                                }

                                // The last set pose closes the group with Is_Loop_End, whatever
                                // its position in PosesinLoop.
                                ActionRectangle end_posInAction = set_poses[loop_number_inloop - 1];

                                PosData end_actionData = new PosData();
                                end_actionData.Is_Loop_End = true;
                                end_actionData.number = position_number;
                                end_actionData.Speed = end_posInAction.Item_Speed;
                                end_actionData.Delay = end_posInAction.Item_Delay;
                                end_actionData.Music_State = end_posInAction.Item_Music_State;
                                end_actionData.Music_Number = end_posInAction.Item_Music_Number;

                                end_actionData.Pos = new int[24];
                                end_actionData.Loop_Time = loop_time;
                                for (int j = 0; j < 24; ++j) {
                                    end_actionData.Pos[j] = (int)end_posInAction.Position[j];
                                }

                                if (end_posInAction._Is_Seted) {
                                    resultCollection.Add(end_actionData);
                                }


                                if (loop_item._connect_to.Child == null) {
                                    in_loop = false;
                                }
                                else {
                                    current_connector = loop_item._connect_to;
                                }
                            }
                            else {
                                // Unlike saving, an unset loop is passed through whether or not it
                                // is marked as connected. The walk ends only if its outgoing
                                // connector has no Child.
                                if (loop_item._connect_to.Child == null) {
                                    in_loop = false;
                                }
                                else {
                                    current_connector = loop_item._connect_to;
                                }
                            }
                        }

                    }
                    // As in saving, the array is rebuilt from the shared collection after each
                    // chain. It ends up holding the records of all chains.
                    result = new PosData[resultCollection.Count];
                    for (int j = 0; j < resultCollection.Count; ++j) {
                        result[j] = resultCollection[j];
                    }
                }
            }
        }

        /// <summary>
        /// Acts only while DefaultGrid is visible and SetDefaultImg is enabled. In any other state
        /// the menu item does nothing.
        /// </summary>
        private void Menu_DownLoadPrimalPosition_Click(object sender, System.Windows.RoutedEventArgs e) {
            // As a click on SetDefaultImg: its handler shows the panel and the window's trigger on that
            // click begins SettingOpen, which scales it back up after SettingClose.
            if (DefaultGrid.Visibility == Visibility.Visible && SetDefaultImg.IsEnabled) {
                this.SetDefaultImg_MouseLeftButtonDown(sender, null);
                (this.FindResource("SettingOpen") as Storyboard).Begin(this);
            }
        }

        private void SlimButton_Click(object sender, System.Windows.RoutedEventArgs e) {
        }

        /// <summary>
        /// Keeps Dragger at one twentieth of the viewer's rendered size. For example, a viewer of
        /// 800 by 600 gives a Dragger of 40 by 30.
        /// </summary>
        private void WorkspaceViewer_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            Dragger.Width = WorkspaceViewer.ActualWidth / 20d;
            Dragger.Height = WorkspaceViewer.ActualHeight / 20d;
        }

        /// <summary>
        /// Starts a minimap drag. Capturing the mouse on MiniMap lets MiniMap_MouseMove and
        /// MiniMap_MouseLeftButtonUp keep receiving input, and marking the press handled stops it
        /// from bubbling further.
        /// </summary>
        private void Dragger_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.Is_Dragging_Map = true;
            MiniMap.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Ends the drag started on Dragger and hands mouse input back to normal routing.
        /// </summary>
        private void Dragger_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.Is_Dragging_Map = false;
            MiniMap.ReleaseMouseCapture();
        }

        /// <summary>
        /// Moves the Dragger only while a drag is in progress, centring it on the pointer within
        /// the minimap's bounds.
        /// </summary>
        private void MiniMap_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if (this.Is_Dragging_Map) {
                System.Windows.Point mousePosition_in_Minimap = e.GetPosition(MiniMap);

                double new_left = 0;
                double new_top = 0;

                // Pointers too close to the top edge pin Dragger at 0, and pointers too close to
                // the bottom edge pin it at MiniMap height minus Dragger height. For example, with
                // a minimap 200 high and a Dragger 30 high, Y of 180 gives top 170 and Y of 160
                // gives top 145.
                if (mousePosition_in_Minimap.Y < Dragger.ActualHeight / 2 || mousePosition_in_Minimap.Y > (MiniMap.ActualHeight - Dragger.ActualHeight)) {
                    if (mousePosition_in_Minimap.Y < Dragger.ActualHeight / 2) {
                        new_top = 0;
                    }
                    else {
                        new_top = MiniMap.ActualHeight - Dragger.ActualHeight;
                    }
                }
                else {
                    new_top = mousePosition_in_Minimap.Y - Dragger.ActualHeight / 2;
                }

                // The horizontal clamp tests the right edge against half the Dragger width. For
                // example, with a minimap 300 wide and a Dragger 40 wide, X of 10 gives left 0, X
                // of 150 gives 130, and X of 290 is past 280 and gives 260.
                if (mousePosition_in_Minimap.X < Dragger.ActualWidth / 2 || mousePosition_in_Minimap.X > (MiniMap.ActualWidth - Dragger.ActualWidth / 2)) {
                    if (mousePosition_in_Minimap.X < Dragger.ActualWidth / 2) {
                        new_left = 0;
                    }
                    else {
                        new_left = MiniMap.ActualWidth - Dragger.ActualWidth;
                    }
                }
                else {
                    new_left = mousePosition_in_Minimap.X - Dragger.ActualWidth / 2;
                }

                Canvas.SetTop(Dragger, new_top);
                Canvas.SetLeft(Dragger, new_left);

                // Converts the Dragger's minimap position to scroll offsets by the fixed factors
                // 6000 and 4000 over the minimap's size. For example, left 130 on a minimap 300
                // wide scrolls to 2600.
                WorkspaceViewer.ScrollToHorizontalOffset(Canvas.GetLeft(Dragger) * 6000 / MiniMap.ActualWidth);
                WorkspaceViewer.ScrollToVerticalOffset(Canvas.GetTop(Dragger) * 4000 / MiniMap.ActualHeight);


            }
        }

        /// <summary>
        /// Leaving the minimap mid-drag ends the drag and releases capture, so a later move does
        /// not keep scrolling.
        /// </summary>
        private void MiniMap_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            if (this.Is_Dragging_Map) {
                this.Is_Dragging_Map = false;
                MiniMap.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Releasing the button over the minimap ends a drag even if the release is not on Dragger
        /// itself.
        /// </summary>
        private void MiniMap_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (this.Is_Dragging_Map) {
                this.Is_Dragging_Map = false;
                MiniMap.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// The wheel moves Dragger vertically only. For example, a delta of 120 on a minimap 200
        /// high over a WorkSpace 4000 high gives 120 × 200 / 4000 / 2.5 = 2.4, so Dragger moves up
        /// 2.4 units. The new top is clamped to the range from 0 to MiniMap height minus Dragger
        /// height, and WorkspaceViewer is not scrolled here.
        /// </summary>
        private void WorkSpace_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
            double new_top = 0;

            double wheelDelta = (double)e.Delta * MiniMap.ActualHeight / WorkSpace.ActualHeight / 2.5;

            if (Canvas.GetTop(Dragger) - wheelDelta < 0 || Canvas.GetTop(Dragger) - wheelDelta > (MiniMap.ActualHeight - Dragger.ActualHeight)) {
                if (Canvas.GetTop(Dragger) - wheelDelta < 0) {
                    new_top = 0;
                }
                else {
                    new_top = MiniMap.ActualHeight - Dragger.ActualHeight;
                }
            }
            else {
                new_top = Canvas.GetTop(Dragger) - wheelDelta;
            }

            Canvas.SetTop(Dragger, new_top);

        }

        /// <summary>
        /// A click anywhere on the map jumps Dragger there and scrolls the viewer at once, using
        /// the same clamping and scaling as dragging. The click is marked handled, but no drag
        /// starts.
        /// </summary>
        private void MiniMap_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Point mousePosition_in_Minimap = e.GetPosition(MiniMap);

            double new_left = 0;
            double new_top = 0;

            if (mousePosition_in_Minimap.Y < Dragger.ActualHeight / 2 || mousePosition_in_Minimap.Y > (MiniMap.ActualHeight - Dragger.ActualHeight)) {
                if (mousePosition_in_Minimap.Y < Dragger.ActualHeight / 2) {
                    new_top = 0;
                }
                else {
                    new_top = MiniMap.ActualHeight - Dragger.ActualHeight;
                }
            }
            else {
                new_top = mousePosition_in_Minimap.Y - Dragger.ActualHeight / 2;
            }

            if (mousePosition_in_Minimap.X < Dragger.ActualWidth / 2 || mousePosition_in_Minimap.X > (MiniMap.ActualWidth - Dragger.ActualWidth / 2)) {
                if (mousePosition_in_Minimap.X < Dragger.ActualWidth / 2) {
                    new_left = 0;
                }
                else {
                    new_left = MiniMap.ActualWidth - Dragger.ActualWidth;
                }
            }
            else {
                new_left = mousePosition_in_Minimap.X - Dragger.ActualWidth / 2;
            }

            Canvas.SetTop(Dragger, new_top);
            Canvas.SetLeft(Dragger, new_left);

            WorkspaceViewer.ScrollToHorizontalOffset(Canvas.GetLeft(Dragger) * 6000 / MiniMap.ActualWidth);
            WorkspaceViewer.ScrollToVerticalOffset(Canvas.GetTop(Dragger) * 4000 / MiniMap.ActualHeight);

            e.Handled = true;
        }

        /// <summary>
        /// Forwards to the toolbar image's handler only when that image is enabled, so the menu
        /// item can never act while the button is disabled. A null is passed in place of mouse
        /// arguments.
        /// </summary>
        private void Menu_Clear_Pos_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (ClearPosImg.IsEnabled) this.ClearPosImg_MouseLeftButtonUp(sender, null);
        }

        /// <summary>
        /// Same forwarding rule as the clear menu item, applied to the upload image.
        /// </summary>
        private void Menu_UploadPostions_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (UpLoadImg.IsEnabled) this.UpLoadImg_MouseLeftButtonUp(sender, null);
        }

        /// <summary>
        /// Toggles the left menu by running the matching storyboard and flipping Is_LeftMenu_Open.
        /// Opening it also hides the top menu if that is open, so the two are not shown together by
        /// this handler.
        /// </summary>
        private void LeftMenu_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (!Is_LeftMenu_Open) {
                Is_LeftMenu_Open = true;
                Storyboard sb1 = this.FindResource("LetouttheLeftMenu") as Storyboard;
                if (Is_TopMenu_Open) {
                    Is_TopMenu_Open = false;
                    Storyboard sb2 = this.FindResource("HidetheTopMenu") as Storyboard;
                    sb2.Begin();
                }
                sb1.Begin();

            }
            else {
                Is_LeftMenu_Open = false;
                Storyboard sb1 = this.FindResource("HidetheLeftMenu") as Storyboard;
                sb1.Begin();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Mirror of the left-menu toggle. Opening the top menu hides the left menu if it is open.
        /// </summary>
        private void TopMenu_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (!Is_TopMenu_Open) {
                Is_TopMenu_Open = true;
                Storyboard sb = this.FindResource("LetouttheTopMenu") as Storyboard;
                sb.Begin();
                if (Is_LeftMenu_Open) {
                    Is_LeftMenu_Open = false;
                    Storyboard sbb = this.FindResource("HidetheLeftMenu") as Storyboard;
                    sbb.Begin();
                }
            }
            else {
                Is_TopMenu_Open = false;
                Storyboard sb = this.FindResource("HidetheTopMenu") as Storyboard;
                sb.Begin();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Creates a new action block numbered from ItemNumber, then advances the counter so the
        /// next block gets the next number. The block gets its own context menu and mouse handlers.
        /// </summary>
        private void AddPosImg_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            ActionRectangle NewRect = new ActionRectangle(ItemNumber);
            ++ItemNumber;
            System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
            DropShadowEffect shadow = new DropShadowEffect();
            contextMenu.Effect = shadow;
            contextMenu.Opacity = 0.8;

            System.Windows.Controls.MenuItem mi1 = new System.Windows.Controls.MenuItem();
            mi1.Header = "设为开始";
            mi1.Click += new RoutedEventHandler(this.Menu_SetAsStart_Click);

            System.Windows.Controls.Separator sep1 = new System.Windows.Controls.Separator();

            System.Windows.Controls.MenuItem mi2 = new System.Windows.Controls.MenuItem();
            mi2.Header = "编辑动作";
            mi2.Click += new RoutedEventHandler(this.EditMenu_Pos_Click);

            System.Windows.Controls.Separator sep2 = new System.Windows.Controls.Separator();

            System.Windows.Controls.MenuItem mi3 = new System.Windows.Controls.MenuItem();
            mi3.Header = "连接模块";
            mi3.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);

            System.Windows.Controls.Separator sep3 = new System.Windows.Controls.Separator();

            System.Windows.Controls.MenuItem mi4 = new System.Windows.Controls.MenuItem();
            mi4.Header = "删除模块";
            mi4.Click += new RoutedEventHandler(this.Menu_DeletePos_Click);

            System.Windows.Controls.MenuItem mi6 = new System.Windows.Controls.MenuItem();
            mi6.Header = "清除连接";
            mi6.Click += new RoutedEventHandler(Clear_Connector_Click);

            System.Windows.Controls.MenuItem mi5 = new System.Windows.Controls.MenuItem();
            mi5.Header = "复制";
            mi5.Click += new RoutedEventHandler(this.Menu_Copy_Click);
            System.Windows.Controls.Separator sep6 = new System.Windows.Controls.Separator();

            // The menu order is fixed here: set-as-start, edit, connect, then delete and
            // clear-connection together, and copy last. Separators sit between the groups.
            contextMenu.Items.Add(mi1);
            contextMenu.Items.Add(sep1);
            contextMenu.Items.Add(mi2);
            contextMenu.Items.Add(sep2);
            contextMenu.Items.Add(mi3);
            contextMenu.Items.Add(sep3);
            contextMenu.Items.Add(mi4);
            contextMenu.Items.Add(mi6);
            contextMenu.Items.Add(sep6);
            contextMenu.Items.Add(mi5);

            NewRect.ContextMenu = contextMenu;

            NewRect.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.NewRect_PreviewMouseLeftButtonDown);
            NewRect.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
            NewRect.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.NewRect_MouseDoubleClick);
            NewRect.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.NewRect_MouseLeftButtonDown);
            NewRect.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.NewRect_MouseLeftButtonUp);
            
            
            NewRect.MouseEnter += new System.Windows.Input.MouseEventHandler(this.NewRect_MouseEnter);
            NewRect.MouseLeave += new System.Windows.Input.MouseEventHandler(this.NewRect_MouseLeave);

            // New blocks start at speed 30, the same speed that placeholders use when saving.
            NewRect.Item_Speed = 30;
            // Inserted at index 0 of the children, so it is drawn beneath elements added earlier
            // that have the same z-index.
            this.WorkSpace.Children.Insert(0, NewRect);
            // Maps Dragger's minimap position into workspace coordinates and adds half the viewer
            // size, then shifts by fixed offsets. For example, top 20 on a minimap 200 high over a
            // WorkSpace 4000 high gives 400, plus 300 for a viewer 600 high, minus 48 gives 652.
            double _top = (Canvas.GetTop(Dragger) * this.WorkSpace.ActualHeight / this.MiniMap.ActualHeight) + this.WorkspaceViewer.ActualHeight / 2 - 48;
            double _left = (Canvas.GetLeft(Dragger) * this.WorkSpace.ActualWidth / this.MiniMap.ActualWidth) + this.WorkspaceViewer.ActualWidth / 2 - 27;
            InkCanvas.SetLeft(NewRect, _left);
            InkCanvas.SetTop(NewRect, _top);
            
        }

        /// <summary>
        /// Creates an empty loop container with its own mouse handlers and context menu. The
        /// container is placed relative to the visible area in the same way as action blocks, but
        /// with different fixed offsets.
        /// </summary>
        private void AddLoopImg_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            LoopItemVerLabView loop_container = new LoopItemVerLabView();

            loop_container.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_MouseLeftButtonDown);
            loop_container.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ActionRectangleContainer_MouseEnter);
            loop_container.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ActionRectangleContainer_MouseLeave);
            loop_container.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_PreviewMouseDown);
            loop_container.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_MouseLeftButtonUp);

            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Opacity = 0.8;

            System.Windows.Controls.MenuItem mi1 = new System.Windows.Controls.MenuItem();
            mi1.Header = "设置循环次数";
            mi1.Click += new RoutedEventHandler(this.Edit_Menu_Loop_Click);

            System.Windows.Controls.Separator sep1 = new System.Windows.Controls.Separator();

            System.Windows.Controls.MenuItem mi3 = new System.Windows.Controls.MenuItem();
            mi3.Header = "连接模块";
            mi3.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);

            System.Windows.Controls.Separator sep2 = new System.Windows.Controls.Separator();

            System.Windows.Controls.MenuItem mi4 = new System.Windows.Controls.MenuItem();
            mi4.Header = "删除模块";
            mi4.Click += new RoutedEventHandler(this.Menu_LoopDelete_Click);

            System.Windows.Controls.MenuItem m5i = new System.Windows.Controls.MenuItem();
            m5i.Header = "清除连接";
            m5i.Click += new RoutedEventHandler(Menu_LoopConnectorClear_Click);

            System.Windows.Controls.MenuItem mi6 = new System.Windows.Controls.MenuItem();
            mi6.Header = "复制";
            mi6.Click += new RoutedEventHandler(Loop_Copy_Click);

            System.Windows.Controls.Separator sep3 = new System.Windows.Controls.Separator();

            contextMenu.Items.Add(mi1);
            contextMenu.Items.Add(sep1);
            contextMenu.Items.Add(mi3);
            contextMenu.Items.Add(sep2);
            contextMenu.Items.Add(mi4);
            contextMenu.Items.Add(m5i);
            contextMenu.Items.Add(sep3);
            contextMenu.Items.Add(mi6);

            loop_container.ContextMenu = contextMenu;

            // Added at the end of the children, unlike action blocks, so it is drawn above
            // elements added earlier that have the same z-index.
            WorkSpace.Children.Add(loop_container);

            // Same conversion as for action blocks. For example, top 20 on a minimap 200 high over
            // a WorkSpace 4000 high gives 400, plus 300 for a viewer 600 high, minus 120 gives
            // 580.
            double _top = (Canvas.GetTop(Dragger) * this.WorkSpace.ActualHeight / this.MiniMap.ActualHeight) + this.WorkspaceViewer.ActualHeight / 2 - 120;
            double _left = (Canvas.GetLeft(Dragger) * this.WorkSpace.ActualWidth / this.MiniMap.ActualWidth) + this.WorkspaceViewer.ActualWidth / 2 - 100;
            InkCanvas.SetLeft(loop_container, _left);
            InkCanvas.SetTop(loop_container, _top);
        }

        /// <summary>
        /// Arms ordinary connection mode. Loop-connection mode is switched off, and if a loop
        /// connection was being drawn, its pending stroke is discarded so the two modes are not
        /// active together.
        /// </summary>
        private void AddConnectorImg_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            _toConnetct = true;
            if (_toLoopConnect) {
                _toLoopConnect = false;
                if (_isLoopConnecting) {
                    _isLoopConnecting = false;
                    Last_Loop_Stroke = null;
                }
            }
        }
    }
}
