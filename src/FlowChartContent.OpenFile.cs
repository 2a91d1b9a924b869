/*
 * Loads a chosen .shr file and rebuilds the flow-chart editor from it, replacing every program
 * held in Works, Works_Strokes and Start_AR. The loader returns a flat array of records plus the
 * NameDict table of program names. Records are grouped by their number, and a small state machine
 * driven by NowNum, place, FlagLoop and FlagLoopEnd turns each group into a column of
 * ActionRectangle and LoopItemVerLabView elements joined by arrow strokes and Connector objects.
 * Every element gets its context menu and mouse handlers wired here. Once all groups are built,
 * the program with the smallest name key is put on the WorkSpace canvas and the NumberContainer
 * strip is refilled with one NumberControl per program.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
 

namespace WPFPriviRel
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Runs the whole load in one go: the dialog, the parse, the rebuild of all programs, then
        /// the refresh of the canvas and the program list. Nothing is touched unless the dialog
        /// yields a file name.
        /// </summary>
        private void OpenFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            // Only files with the .shr extension are offered, and with Multiselect off FileName
            // holds a single path.
            op.Filter = "shr Files(*.shr)|*.shr";
            op.Multiselect = false;
            op.Title = "打开";
            // The return value of ShowDialog is not read; the FileName test below decides instead,
            // since a cancelled dialog leaves FileName empty and the whole load is skipped.
            op.ShowDialog();

            if (op.FileName != "")
            {
                // Program 1 is selected while the old tables still stand, so its switch stores
                // the program being left there and not in the tables read from the file.
                Menu_Button1.IsChecked = true;
                //读取文件
                PosData[] poses = shrFileIO.SHRFileLoader(op.FileName, out NameDict);
                #region 初始化
                // Old elements and strokes leave the canvas and the three tables are replaced, so
                // nothing from the previous file survives; WorkSpace is filled again only after
                // every program has been built.
                WorkSpace.Children.Clear();
                WorkSpace.Strokes.Clear();
                Works = new SortedDictionary<int, UIElement[]>();
                Works_Strokes = new SortedDictionary<int, Stroke[]>();
                Start_AR = new SortedDictionary<int, ActionRectangle>();

                // Layout cursor: each program starts its column at X 450, Y 100, and each placed
                // element moves Y down by DistanceY; once Y reaches 3800 the column wraps back to
                // Y 100 and X grows by 300.
                double WorksPositionX = 450;
                double WorksPositionY = 100;
                int totalLength = poses.Length;
      
                // NowNum starts at -1 so the first record always opens a new group, as long as no
                // record carries number -1. place is the index in Works[NowNum] of the next free
                // slot, FlagLoop is set while a loop view is open and still taking steps, and
                // FlagLoopEnd is set when the last element placed is a closed loop view.
                int NowNum = -1;
                int place = 0;
                bool first = false;
                bool FlagLoop = false;
                bool FlagLoopEnd = false;
                #endregion

                #region Create PosPack
                // Trace for one program whose records are start, action, loop start, loop step,
                // loop end, action: six records give element slots 0 to 5 and stroke slots 0 to 4.
                // The start fills slot 0, the action fills slot 1 with stroke 0, the three loop
                // records share slot 2 and stroke 1 once closed, and the last action fills slot 3
                // with stroke 2. Slots 4 and 5 and strokes 3 and 4 stay null, which is why the
                // canvas fill below skips nulls.
                for (int i = 0; i < totalLength; i++)
                {
                    if (poses[i].number == 1 && first == false){
                        first = true;
                    }
                    // A change of number starts a new program; its first record always becomes the
                    // start element, whatever its loop flags say.
                    if (NowNum != poses[i].number)
                    {
                        NowNum = poses[i].number;
                        place = 0;
                        WorksPositionX = 450;
                        WorksPositionY = 100;
                        // num counts every remaining record with this number, so the arrays are
                        // sized for the worst case of one element per record; loops need fewer
                        // slots, which leaves trailing nulls.
                        int num = 0;
                        for (int j = i; j < totalLength; j++)
                        {
                            if (poses[j].number == NowNum)
                                num++;
                        }
                        // Add throws if the key is already present, so a number that reappears
                        // after another number's records stops the load with an exception. A
                        // program of n records gets n element slots and n - 1 stroke slots, one
                        // for the arrow entering each element after the start; with n = 1 the
                        // stroke array is empty.
                        Works.Add(NowNum, new UIElement[num]);
                        Works_Strokes.Add(NowNum, new Stroke[num - 1]);

                        ActionRectangle nowAR = new ActionRectangle();
                        // Runs the start-marker animation taken from the rectangle's own
                        // resources; FindResource throws if that key is missing.
                        Storyboard story = nowAR.FindResource("maketostart") as Storyboard;
                        story.Begin();
                        // The start element gets a fresh 24-value array; CopyTo throws if Pos is
                        // null or holds more than 24 values, and leaves zeros if it holds fewer.
                        nowAR.Position = new double[24];
                        poses[i].Pos.CopyTo(nowAR.Position, 0);
                        nowAR.Item_Speed = poses[i].Speed;
                        nowAR.Item_Delay = poses[i].Delay;
                        nowAR.Item_Music_State = poses[i].Music_State;
                        nowAR.Item_Music_Number = poses[i].Music_Number;
                        #region 右键菜单
                        // Start elements get a menu that clears the start mark instead of setting
                        // it and has no copy item; their mouse handlers are the same as those of
                        // plain actions.
                        ContextMenu menu1 = new ContextMenu();
                        System.Windows.Media.Effects.DropShadowEffect  Dse1 = new System.Windows.Media.Effects.DropShadowEffect();
                        menu1.Effect = Dse1;
                        menu1.Opacity = 0.8;

                        MenuItem mi_setAsEnd = new MenuItem();
                        mi_setAsEnd.Header = "取消开始设定";
                        mi_setAsEnd.Click += new RoutedEventHandler(Remove_Start_Flag_Click);
                        Separator mi_table1 = new Separator();
                        MenuItem mi_end_pos_ = new MenuItem();
                        mi_end_pos_.Header = "编辑动作";
                        mi_end_pos_.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                        Separator mi_table2 = new Separator();
                        MenuItem mi_connect_pos = new MenuItem();
                        mi_connect_pos.Header = "连接模块";
                        mi_connect_pos.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                        Separator mi_table3 = new Separator();
                        MenuItem mi_delete_pos = new MenuItem();
                        mi_delete_pos.Header = "删除模块";
                        mi_delete_pos.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                        MenuItem mi_clear_connector = new MenuItem();
                        mi_clear_connector.Header = "清除连接";
                        mi_clear_connector.Click += new RoutedEventHandler(Clear_Connector_Click);
                        

                        menu1.Items.Add(mi_setAsEnd);
                        menu1.Items.Add(mi_table1);
                        menu1.Items.Add(mi_end_pos_);
                        menu1.Items.Add(mi_table2);
                        menu1.Items.Add(mi_connect_pos);
                        menu1.Items.Add(mi_table3);
                        menu1.Items.Add(mi_delete_pos);
                        menu1.Items.Add(mi_clear_connector);
                        nowAR.ContextMenu = menu1;
                        #endregion
                        nowAR.MouseDoubleClick += NewRect_MouseDoubleClick;
                        nowAR.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                        nowAR.PreviewMouseDown += NewRect_PreviewMouseDown;
                        nowAR.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                        nowAR.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                        nowAR.MouseEnter += NewRect_MouseEnter;
                        nowAR.MouseLeave += NewRect_MouseLeave;
                        // The start element is marked as both start and already set, and
                        // Item_Belonged ties it to its program number.
                        nowAR.Is_Start_Item = true;
                        nowAR._Is_Seted = true;
                        // A speed above 199 marks the record as a special action; top-level
                        // rectangles then show a fixed label, while in-loop rectangles below set
                        // only the flag.
                        if (nowAR.Item_Speed > 199)
                        {
                            nowAR.Is_Special_Item = true;
                            nowAR.Text_Content.Text = "特殊动作";
                        }
                        // The start element sits at the top of the fresh column, at (450, 100).
                        InkCanvas.SetLeft(nowAR, WorksPositionX);
                        InkCanvas.SetTop(nowAR, WorksPositionY);
                        nowAR._Is_Loop_End = true;
                        nowAR.Item_Belonged = NowNum;
                        // Start_AR is keyed by program number and written through the indexer, so
                        // it holds one start element per program.
                        Start_AR[NowNum] = nowAR;
                        // After the start is placed the cursor moves down one step, with the same
                        // 3800 wrap used for every element.
                        WorksPositionY += DistanceY;
                        if (WorksPositionY >= 3800)
                        {
                            WorksPositionY = 100;
                            WorksPositionX += 300;
                        }
                        // place = 1 points at the slot after the start, and both loop flags are
                        // cleared so state from the previous program cannot carry over.
                        Works[NowNum][0] = nowAR;
                        place = 1;
                        FlagLoop = false;
                        FlagLoopEnd = false;
                    }
                    else
                    {
                        // Outside an open loop a record is either a loop start or a plain action.
                        if (FlagLoop == false)
                        {
                            if (poses[i].Is_Loop_Start == true)
                            {
                                // The loop view's inner container begins 64 high, room for one
                                // step; every later step adds another 64.
                                LoopItemVerLabView LIVLV = new LoopItemVerLabView(poses[i].Loop_Time);
                                LIVLV.ActionRectangleContainer.Height = 64;
                                LIVLV.Loop_Number = poses[i].Loop_Time;
                                LIVLV.LoopNumberTextBlock.Text = poses[i].Loop_Time.ToString();
                                LIVLV.MouseLeftButtonDown += LIVLV_MouseLeftButtonDown;
                                LIVLV.MouseEnter += ActionRectangleContainer_MouseEnter;
                                LIVLV.MouseLeave += ActionRectangleContainer_MouseLeave;
                                LIVLV.PreviewMouseDown += LIVLV_PreviewMouseDown;
                                LIVLV.MouseLeftButtonUp += LIVLV_MouseLeftButtonUp;
                                // Loop views get their own menu, with loop-specific delete and
                                // clear handlers plus a copy item.
                                ContextMenu menu2 = new ContextMenu();
                                menu2.Opacity = 0.8;

                                MenuItem mi_change_loopNum = new MenuItem();
                                mi_change_loopNum.Header = "设置循环次数";
                                mi_change_loopNum.Click += new RoutedEventHandler(Edit_Menu_Loop_Click);
                                Separator mi_end_table1 = new Separator();
                                MenuItem mi_end_connectPos = new MenuItem();
                                mi_end_connectPos.Header = "连接模块";
                                mi_end_connectPos.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                                Separator mi_end_table2 = new Separator();
                                MenuItem mi_end_deletePos = new MenuItem();
                                mi_end_deletePos.Header = "删除模块";
                                mi_end_deletePos.Click += new RoutedEventHandler(Menu_LoopDelete_Click);
                                MenuItem mi_end_clear = new MenuItem();
                                mi_end_clear.Header = "清除连接";
                                mi_end_clear.Click += new RoutedEventHandler(Menu_LoopConnectorClear_Click);
                                MenuItem mi_end_copy = new MenuItem();
                                mi_end_copy.Header = "复制";
                                mi_end_copy.Click += Loop_Copy_Click;
                                Separator mi_end_table3 = new Separator();

                                menu2.Items.Add(mi_change_loopNum);
                                menu2.Items.Add(mi_end_table1);
                                menu2.Items.Add(mi_end_connectPos);
                                menu2.Items.Add(mi_end_table2);
                                menu2.Items.Add(mi_end_deletePos);
                                menu2.Items.Add(mi_end_clear);
                                menu2.Items.Add(mi_end_table3);
                                menu2.Items.Add(mi_end_copy);
                                LIVLV.ContextMenu = menu2;
                                // The first step of the loop lives inside the loop view's own
                                // container, not in Works; only the loop view takes a Works slot.
                                ActionRectangle startNew_AR = new ActionRectangle();
                                startNew_AR.MouseDoubleClick += this.InLoopRect_MouseDoubleClick;
                                startNew_AR.PreviewMouseDown += NewRect_PreviewMouseDown;
                                startNew_AR.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                startNew_AR.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                // In-loop steps get only edit and delete plus in-loop mouse
                                // handlers; NewRect_PreviewMouseDown is shared with top-level
                                // rectangles.
                                ContextMenu menu1 = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect Dse1 = new System.Windows.Media.Effects.DropShadowEffect();
                                menu1.Effect = Dse1;
                                menu1.Opacity = 0.8;

                                MenuItem mi_edit_pos = new MenuItem();
                                mi_edit_pos.Header = "编辑动作";
                                mi_edit_pos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator mi_table1 = new Separator();
                                MenuItem mi_delete_pos = new MenuItem();
                                mi_delete_pos.Header = "删除模块";
                                mi_delete_pos.Click += EditMenu_inLoopPos_Delete_Cliced;

                                menu1.Items.Add(mi_edit_pos);
                                menu1.Items.Add(mi_table1);
                                menu1.Items.Add(mi_delete_pos);
                                startNew_AR.ContextMenu = menu1;
                                // Item_Content counts the steps already in the loop, 0 here, so
                                // this step gets index 0 and the 1-based label 1.
                                startNew_AR.Item_Number = LIVLV.Item_Content;
                                startNew_AR.Text_Content.Text = (LIVLV.Item_Content + 1).ToString();
                                startNew_AR.Item_Delay = poses[i].Delay;
                                startNew_AR.Item_Speed = poses[i].Speed;
                                startNew_AR.Item_Music_State = poses[i].Music_State;
                                startNew_AR.Item_Music_Number = poses[i].Music_Number;
                                if (startNew_AR.Item_Speed > 199)
                                {
                                    startNew_AR.Is_Special_Item = true;
                                }
                                // Exactly 24 values are read, so Pos must be non-null and hold at
                                // least 24 values in loop records.
                                for (int j = 0; j < 24; j++)
                                    startNew_AR.Position[j] = poses[i].Pos[j];
                                startNew_AR._Is_Seted = true;
                                startNew_AR.Is_In_Loop = true;

                                LIVLV.ActionRectangleContainer.Children.Add(startNew_AR);
                                LIVLV.PosesinLoop[LIVLV.Item_Content] = startNew_AR;

                                // Steps stack inside the container at left 20 and top 10 + 64·k
                                // for step k: the first at 10, the second at 74, the third at 138.
                                InkCanvas.SetLeft(startNew_AR, 20);
                                InkCanvas.SetTop(startNew_AR, 10 + (LIVLV.Item_Content) * 64);

                                // Item_Content is advanced only after its old value has served as
                                // index, position and label.
                                LIVLV.Item_Content++;
                                
                                // The loop view takes slot place, but place is not advanced while
                                // the loop is open; later in-loop records find the view again at
                                // Works[NowNum][place].
                                Works[NowNum][place] = LIVLV;
                                // A loop start that is also its end forms a one-step loop and is
                                // closed at once below; otherwise FlagLoop keeps the loop open for
                                // the following records.
                                if (poses[i].Is_Loop_End == false)
                                {
                                    FlagLoop = true;
                                    
                                }
                                else
                                {
                                    // A loop view is positioned only when it closes, 72 left of
                                    // the column's X, and it uses DistanceY plus a further 146 of
                                    // column height before the next element.
                                    InkCanvas.SetLeft(LIVLV, WorksPositionX - 72);
                                    InkCanvas.SetTop(LIVLV, WorksPositionY);
                                    WorksPositionY += DistanceY;
                                    if (WorksPositionY >= 3800)
                                    {
                                        WorksPositionY = 100;
                                        WorksPositionX += 300;
                                    }
                                    // FlagLoopEnd tells what sits in slot place - 1: a closed loop
                                    // view when set, otherwise an ActionRectangle, either the
                                    // start or a plain action. The cast and the connector type
                                    // follow from that.
                                    if (FlagLoopEnd == true)
                                    {
                                        LIVLV.Item_Be_Connected = true;
                                        Stroke nowStroke;
                                        // Arrow geometry: Y has just moved down by DistanceY, so
                                        // WorksPositionY - DistanceY is the top edge of the
                                        // element just placed, unless the column wrapped. Points 1
                                        // and 2 draw a 27-high shaft down to that edge at X + 48,
                                        // and points 3 to 6 add a head 6 wide and 6 high. At X 450
                                        // and top 100 + DistanceY the shaft runs at x 498 from 73
                                        // + DistanceY to 100 + DistanceY.
                                        StylusPoint sp1 = new StylusPoint(WorksPositionX + 48, WorksPositionY - 27 - DistanceY);
                                        StylusPoint sp2 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp3 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp4 = new StylusPoint(WorksPositionX + 48 - 3, WorksPositionY - DistanceY - 6);
                                        StylusPoint sp5 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp6 = new StylusPoint(WorksPositionX + 48 + 3, WorksPositionY - DistanceY - 6);
                                        StylusPointCollection sc = new StylusPointCollection();
                                        sc.Add(sp1);
                                        sc.Add(sp2);
                                        sc.Add(sp3);
                                        sc.Add(sp4);
                                        sc.Add(sp5);
                                        sc.Add(sp6);

                                        nowStroke = new Stroke(sc);
                                        nowStroke.DrawingAttributes.Width = 4;
                                        nowStroke.DrawingAttributes.Height = 4;
                                        nowStroke.DrawingAttributes.Color = Colors.Aqua;
                                        nowStroke.DrawingAttributes.IsHighlighter = false;

                                        // The connector links both ends: the new loop view keeps
                                        // it as its incoming link and the previous loop view as
                                        // its outgoing one, while the stroke goes into stroke slot
                                        // place - 1, the arrow that enters slot place.
                                        Connector connector = new Connector();
                                        connector.ConnectorStroke = nowStroke;
                                        connector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                        connector.Child = LIVLV;
                                        LoopItemVerLabView loopItem = Works[NowNum][place - 1] as LoopItemVerLabView;
                                        connector.Parent = loopItem;
                                        LIVLV._connect_from = connector;
                                        loopItem._connect_to = connector;
                                        loopItem.Item_Connected = true;
                                        Works[NowNum][place - 1] = loopItem;
                                        Works_Strokes[NowNum][place - 1] = nowStroke;
                                    }
                                    else
                                    {
                                        // Same arrow as above, but the previous element is an
                                        // ActionRectangle, so the connector type is
                                        // OnlyEnd_Normal.
                                        LIVLV.Item_Be_Connected = true;
                                        Stroke nowStroke;
                                        StylusPoint sp1 = new StylusPoint(WorksPositionX + 48, WorksPositionY - 27 - DistanceY);
                                        StylusPoint sp2 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp3 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp4 = new StylusPoint(WorksPositionX + 48 - 3, WorksPositionY - DistanceY - 6);
                                        StylusPoint sp5 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp6 = new StylusPoint(WorksPositionX + 48 + 3, WorksPositionY - DistanceY - 6);
                                        StylusPointCollection sc = new StylusPointCollection();
                                        sc.Add(sp1);
                                        sc.Add(sp2);
                                        sc.Add(sp3);
                                        sc.Add(sp4);
                                        sc.Add(sp5);
                                        sc.Add(sp6);

                                        nowStroke = new Stroke(sc);
                                        nowStroke.DrawingAttributes.Width = 4;
                                        nowStroke.DrawingAttributes.Height = 4;
                                        nowStroke.DrawingAttributes.Color = Colors.Aqua;
                                        nowStroke.DrawingAttributes.IsHighlighter = false;

                                        Connector connector = new Connector();
                                        connector.ConnectorStroke = nowStroke;
                                        connector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                        connector.Child = LIVLV;
                                        ActionRectangle act = Works[NowNum][place - 1] as ActionRectangle;
                                        connector.Parent = act;
                                        LIVLV._connect_from = connector;
                                        act._connect_to = connector;
                                        act.Item_Connected = true;
                                        Works[NowNum][place - 1] = act;
                                        Works_Strokes[NowNum][place - 1] = nowStroke;
                                    }
                                    // Slot place now holds the closed loop view and place moves
                                    // on; setting FlagLoopEnd makes the next element connect from
                                    // this loop view.
                                    Works[NowNum][place] = LIVLV;
                                    place++;
                                    // The extra 128 + 18 is added on top of DistanceY, so a loop
                                    // view takes DistanceY + 146 of column height no matter how
                                    // many steps it holds.
                                    WorksPositionY += 128 + 18;

                                    FlagLoopEnd = true;
                                }
                                // FlagLoop stays set only while the loop is still open. The record
                                // after a single-step loop is therefore read as a top-level
                                // record.
                                FlagLoop = !poses[i].Is_Loop_End;
                            }
                            else
                            {
                                // A plain record without positions is skipped before anything is
                                // created, so it takes no slot, no stroke and no ItemNumber.
                                if (poses[i].Pos == null)
                                    continue;
                                // ItemNumber is a counter shared by all programs and rises once
                                // per plain top-level action.
                                ActionRectangle NextRect = new ActionRectangle(ItemNumber);
                                ItemNumber++;
                                ContextMenu menu1 = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect Dse1 = new System.Windows.Media.Effects.DropShadowEffect();
                                menu1.Effect = Dse1;
                                menu1.Opacity = 0.8;

                                // Plain actions get the fullest menu: set as start, edit, connect,
                                // delete, clear connection and copy.
                                MenuItem mi_start = new MenuItem();
                                mi_start.Header = "设为开始";
                                mi_start.Click += new RoutedEventHandler(Menu_SetAsStart_Click);
                                Separator mi_table0 = new Separator();
                                MenuItem mi_edit_pos = new MenuItem();
                                mi_edit_pos.Header = "编辑动作";
                                mi_edit_pos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator mi_table1 = new Separator();
                                MenuItem mi_connect_pos = new MenuItem();
                                mi_connect_pos.Header = "连接模块";
                                mi_connect_pos.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                                Separator mi_table2 = new Separator();
                                MenuItem mi_delete_pos = new MenuItem();
                                mi_delete_pos.Header = "删除模块";
                                mi_delete_pos.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                                MenuItem mi_clear_connector = new MenuItem();
                                mi_clear_connector.Header = "清除连接";
                                mi_clear_connector.Click += new RoutedEventHandler(Clear_Connector_Click);
                                MenuItem mi_copy = new MenuItem();
                                mi_copy.Header = "复制";
                                mi_copy.Click += new RoutedEventHandler(Menu_Copy_Click);
                                Separator mi_table3 = new Separator();

                                menu1.Items.Add(mi_start);
                                menu1.Items.Add(mi_table0);
                                menu1.Items.Add(mi_edit_pos);
                                menu1.Items.Add(mi_table1);
                                menu1.Items.Add(mi_connect_pos);
                                menu1.Items.Add(mi_table2);
                                menu1.Items.Add(mi_delete_pos);
                                menu1.Items.Add(mi_clear_connector);
                                menu1.Items.Add(mi_table3);
                                menu1.Items.Add(mi_copy);
                                NextRect.ContextMenu = menu1;
                                NextRect.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                                NextRect.PreviewMouseDown += NewRect_PreviewMouseDown;
                                NextRect.MouseDoubleClick += NewRect_MouseDoubleClick;
                                NextRect.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                                NextRect.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                                NextRect.MouseEnter += NewRect_MouseEnter;
                                NextRect.MouseLeave += NewRect_MouseLeave;
                                // The action is placed at the cursor and the cursor then moves
                                // down; the arrow below is built from the moved cursor.
                                InkCanvas.SetLeft(NextRect, WorksPositionX);
                                InkCanvas.SetTop(NextRect, WorksPositionY);
                                WorksPositionY += DistanceY;
                                if (WorksPositionY >= 3800)
                                {
                                    WorksPositionY = 100;
                                    WorksPositionX += 300;
                                }
                                for (int j = 0; j < 24; j++)
                                    NextRect.Position[j] = poses[i].Pos[j];
                                NextRect.Item_Speed = poses[i].Speed;
                                NextRect.Item_Delay = poses[i].Delay;
                                NextRect.Item_Music_Number = poses[i].Music_Number;
                                NextRect.Item_Music_State = poses[i].Music_State;
                                if (NextRect.Item_Speed > 199)
                                {
                                    NextRect.Is_Special_Item = true;
                                    NextRect.Text_Content.Text = "特殊动作";
                                }
                                // Every action after the start has an incoming arrow, so it is
                                // marked as connected on that side.
                                NextRect.Item_be_Connected = true;
                                NextRect._Is_Seted = true;
                                Stroke stroke;
                                // Same geometry as for loop views: a 27-high shaft ending at the
                                // top of this rectangle at X + 48, topped by a head 6 wide and 6
                                // high.
                                StylusPoint sp1 = new StylusPoint(WorksPositionX + 48, WorksPositionY - 27 - DistanceY);
                                StylusPoint sp2 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                StylusPoint sp3 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                StylusPoint sp4 = new StylusPoint(WorksPositionX + 48 - 3, WorksPositionY - DistanceY - 6);
                                StylusPoint sp5 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                StylusPoint sp6 = new StylusPoint(WorksPositionX + 48 + 3, WorksPositionY - DistanceY - 6);
                                StylusPointCollection sc = new StylusPointCollection();
                                sc.Add(sp1);
                                sc.Add(sp2);
                                sc.Add(sp3);
                                sc.Add(sp4);
                                sc.Add(sp5);
                                sc.Add(sp6);

                                stroke = new Stroke(sc);
                                stroke.DrawingAttributes.Width = 4;
                                stroke.DrawingAttributes.Height = 4;
                                stroke.DrawingAttributes.Color = Colors.Aqua;
                                stroke.DrawingAttributes.IsHighlighter = false;
                                // With FlagLoopEnd clear the previous slot holds an
                                // ActionRectangle and the link is AB; with it set the previous
                                // slot holds a closed loop view and the link is EndNormal_AB.
                                if (FlagLoopEnd == false)
                                {
                                    Connector connector = new Connector();
                                    connector.ConnectorStroke = stroke;
                                    connector.ConnectionType = ConnectorType.AB;
                                    connector.Child = NextRect;
                                    ActionRectangle act1 = Works[NowNum][place - 1] as ActionRectangle;
                                    connector.Parent = act1;
                                    NextRect._connect_from = connector;
                                    act1._connect_to = connector;
                                    act1.Item_Connected = true;
                                    Works[NowNum][place - 1] = act1;
                                    Works[NowNum][place] = NextRect;
                                    Works_Strokes[NowNum][place - 1] = stroke;
                                    
                                }
                                else
                                {
                                    Connector connector = new Connector();
                                    connector.ConnectorStroke = stroke;
                                    connector.ConnectionType = ConnectorType.EndNormal_AB;
                                    connector.Child = NextRect;
                                    LoopItemVerLabView loopItem = Works[NowNum][place - 1] as LoopItemVerLabView;
                                    connector.Parent = loopItem;
                                    NextRect._connect_from = connector;
                                    loopItem._connect_to = connector;
                                    loopItem.Item_Connected = true;
                                    Works[NowNum][place - 1] = loopItem;
                                    Works[NowNum][place] = NextRect;
                                    Works_Strokes[NowNum][place - 1] = stroke;
                                }
                                // After a plain action the next element connects from an
                                // ActionRectangle again.
                                FlagLoopEnd = false;
                                place++;
                            }
                        }
                        else
                        {
                            // Inside an open loop, records go into the view at
                            // Works[NowNum][place]; only the closing record positions the view and
                            // advances place.
                            if (poses[i].Is_Loop_End == true)
                            {
                                // The loop is marked closed before the record is examined further.
                                FlagLoop = false;
                                // Only a record not also marked as a loop start is taken as the
                                // closing step; it is added like any other step, then the view is
                                // positioned and linked.
                                if (poses[i].Is_Loop_Start == false)
                                {
                                    LoopItemVerLabView livlv = Works[NowNum][place] as LoopItemVerLabView;
                                    // Adds 64 of height for the closing step, keeping the
                                    // container at 64 per step, and Loop_Seted marks the loop as
                                    // complete.
                                    livlv.ActionRectangleContainer.Height += 64;
                                    livlv.Loop_Seted = true;
                                    ActionRectangle topLeft_ar = new ActionRectangle(ItemNumber);
                                    topLeft_ar.MouseDoubleClick += this.InLoopRect_MouseDoubleClick;
                                    topLeft_ar.PreviewMouseDown += NewRect_PreviewMouseDown;
                                    topLeft_ar.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                    topLeft_ar.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                    ContextMenu menu3 = new ContextMenu();
                                    System.Windows.Media.Effects.DropShadowEffect Dse1 = new System.Windows.Media.Effects.DropShadowEffect();
                                    menu3.Effect = Dse1;
                                    menu3.Opacity = 0.8;

                                    MenuItem mi_edit_pos = new MenuItem();
                                    mi_edit_pos.Header = "编辑动作";
                                    mi_edit_pos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                    Separator mi_table1 = new Separator();
                                    MenuItem mi_delete_pos = new MenuItem();
                                    mi_delete_pos.Header = "删除模块";
                                    mi_delete_pos.Click += EditMenu_inLoopPos_Delete_Cliced;

                                    menu3.Items.Add(mi_edit_pos);
                                    menu3.Items.Add(mi_table1);
                                    menu3.Items.Add(mi_delete_pos);
                                    topLeft_ar.ContextMenu = menu3;

                                    // The closing step takes the next index and a 1-based label:
                                    // after two steps it gets index 2 and label 3.
                                    topLeft_ar.Item_Number = livlv.Item_Content;
                                    topLeft_ar.Text_Content.Text = (livlv.Item_Content + 1).ToString();

                                    topLeft_ar.Item_Delay = poses[i].Delay;
                                    topLeft_ar.Item_Speed = poses[i].Speed;
                                    topLeft_ar.Item_Music_State = poses[i].Music_State;
                                    topLeft_ar.Item_Music_Number = poses[i].Music_Number;
                                    if (topLeft_ar.Item_Speed > 199)
                                    {
                                        topLeft_ar.Is_Special_Item = true;
                                    }
                                    for (int j = 0; j < 24; j++)
                                        topLeft_ar.Position[j] = poses[i].Pos[j];
                                    topLeft_ar._Is_Seted = true;
                                    topLeft_ar.Is_In_Loop = true;

                                    livlv.ActionRectangleContainer.Children.Add(topLeft_ar);
                                    livlv.PosesinLoop[livlv.Item_Content] = topLeft_ar;
                                    InkCanvas.SetLeft(topLeft_ar, 20);
                                    InkCanvas.SetTop(topLeft_ar, 10 + (livlv.Item_Content) * 64);

                                    livlv.Item_Content++;
                                    // The view is positioned only now, once all its steps are
                                    // inside; the cursor then moves exactly as for a one-step
                                    // loop.
                                    InkCanvas.SetLeft(livlv, WorksPositionX - 72);
                                    InkCanvas.SetTop(livlv, WorksPositionY);
                                    WorksPositionY += DistanceY;
                                    if (WorksPositionY >= 3800)
                                    {
                                        WorksPositionY = 100;
                                        WorksPositionX += 300;
                                    }
                                    // Same choice as for a one-step loop: FlagLoopEnd set means
                                    // this loop directly follows another loop, so the parent is a
                                    // LoopItemVerLabView and the link is OnlyEnd_Loop.
                                    if (FlagLoopEnd == true)
                                    {
                                        livlv.Item_Be_Connected = true;
                                        Stroke nowStroke;
                                        StylusPoint sp1 = new StylusPoint(WorksPositionX + 48, WorksPositionY - 27 - DistanceY);
                                        StylusPoint sp2 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp3 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp4 = new StylusPoint(WorksPositionX + 48 - 3, WorksPositionY - DistanceY - 6);
                                        StylusPoint sp5 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp6 = new StylusPoint(WorksPositionX + 48 + 3, WorksPositionY - DistanceY - 6);
                                        StylusPointCollection sc = new StylusPointCollection();
                                        sc.Add(sp1);
                                        sc.Add(sp2);
                                        sc.Add(sp3);
                                        sc.Add(sp4);
                                        sc.Add(sp5);
                                        sc.Add(sp6);

                                        nowStroke = new Stroke(sc);
                                        nowStroke.DrawingAttributes.Width = 4;
                                        nowStroke.DrawingAttributes.Height = 4;
                                        nowStroke.DrawingAttributes.Color = Colors.Aqua;
                                        nowStroke.DrawingAttributes.IsHighlighter = false;

                                        Connector connector = new Connector();
                                        connector.ConnectorStroke = nowStroke;
                                        connector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                        connector.Child = livlv;
                                        LoopItemVerLabView loopItem = Works[NowNum][place - 1] as LoopItemVerLabView;
                                        connector.Parent = loopItem;
                                        livlv._connect_from = connector;
                                        loopItem._connect_to = connector;
                                        loopItem.Item_Connected = true;
                                        Works[NowNum][place - 1] = loopItem;
                                        Works_Strokes[NowNum][place - 1] = nowStroke;
                                    }
                                    else
                                    {
                                        // The previous slot holds an ActionRectangle here, so the
                                        // same arrow is linked with type OnlyEnd_Normal.
                                        livlv.Item_Be_Connected = true;
                                        Stroke nowStroke;
                                        StylusPoint sp1 = new StylusPoint(WorksPositionX + 48, WorksPositionY - 27 - DistanceY);
                                        StylusPoint sp2 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp3 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp4 = new StylusPoint(WorksPositionX + 48 - 3, WorksPositionY - DistanceY - 6);
                                        StylusPoint sp5 = new StylusPoint(WorksPositionX + 48, WorksPositionY - DistanceY);
                                        StylusPoint sp6 = new StylusPoint(WorksPositionX + 48 + 3, WorksPositionY - DistanceY - 6);
                                        StylusPointCollection sc = new StylusPointCollection();
                                        sc.Add(sp1);
                                        sc.Add(sp2);
                                        sc.Add(sp3);
                                        sc.Add(sp4);
                                        sc.Add(sp5);
                                        sc.Add(sp6);

                                        nowStroke = new Stroke(sc);
                                        nowStroke.DrawingAttributes.Width = 4;
                                        nowStroke.DrawingAttributes.Height = 4;
                                        nowStroke.DrawingAttributes.Color = Colors.Aqua;
                                        nowStroke.DrawingAttributes.IsHighlighter = false;

                                        Connector connector = new Connector();
                                        connector.ConnectorStroke = nowStroke;
                                        connector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                        connector.Child = livlv;
                                        ActionRectangle act = Works[NowNum][place - 1] as ActionRectangle;
                                        connector.Parent = act;
                                        livlv._connect_from = connector;
                                        act._connect_to = connector;
                                        act.Item_Connected = true;
                                        Works[NowNum][place - 1] = act;
                                        Works_Strokes[NowNum][place - 1] = nowStroke;
                                    }
                                    // The closed view stays in slot place, place advances, and
                                    // FlagLoopEnd is set for the element that follows.
                                    Works[NowNum][place] = livlv;
                                    place++;
                                    WorksPositionY += 128 + 18;

                                    FlagLoopEnd = true;
                                }
                            }
                            else
                            {
                                // A middle step: the open loop view grows by 64 and takes one more
                                // step, while place, the layout cursor and the strokes stay
                                // unchanged.
                                LoopItemVerLabView livlv = Works[NowNum][place] as LoopItemVerLabView;
                                livlv.ActionRectangleContainer.Height += 64;
                                ActionRectangle startNew_AR = new ActionRectangle();
                                startNew_AR.Is_In_Loop = true;
                                startNew_AR._Is_Seted = true;
                                startNew_AR.Item_Speed = poses[i].Speed;
                                startNew_AR.Item_Delay = poses[i].Delay;
                                startNew_AR.Item_Music_State = poses[i].Music_State;
                                startNew_AR.Item_Music_Number = poses[i].Music_Number;
                                if (startNew_AR.Item_Speed > 199)
                                {
                                    startNew_AR.Is_Special_Item = true;
                                }
                                for (int j = 0; j < 24; j++)
                                    startNew_AR.Position[j] = poses[i].Pos[j];
                                startNew_AR.MouseDoubleClick += this.InLoopRect_MouseDoubleClick;
                                startNew_AR.PreviewMouseDown += NewRect_PreviewMouseDown;
                                startNew_AR.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                startNew_AR.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                ContextMenu menu1 = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect Dse1 = new System.Windows.Media.Effects.DropShadowEffect();
                                menu1.Effect = Dse1;
                                menu1.Opacity = 0.8;

                                MenuItem mi_edit_pos = new MenuItem();
                                mi_edit_pos.Header = "编辑动作";
                                mi_edit_pos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator mi_table1 = new Separator();
                                MenuItem mi_delete_pos = new MenuItem();
                                mi_delete_pos.Header = "删除模块";
                                mi_delete_pos.Click += EditMenu_inLoopPos_Delete_Cliced;

                                menu1.Items.Add(mi_edit_pos);
                                menu1.Items.Add(mi_table1);
                                menu1.Items.Add(mi_delete_pos);
                                startNew_AR.ContextMenu = menu1;
                                // With two steps already inside, this step gets index 2, label 3
                                // and top 10 + 2·64 = 138.
                                startNew_AR.Item_Number = livlv.Item_Content;
                                startNew_AR.Text_Content.Text = (livlv.Item_Content + 1).ToString();
                                livlv.ActionRectangleContainer.Children.Add(startNew_AR);
                                livlv.PosesinLoop[livlv.Item_Content] = startNew_AR;
                                InkCanvas.SetLeft(startNew_AR, 20);
                                InkCanvas.SetTop(startNew_AR, 10 + (livlv.Item_Content) * 64);
                                Works[NowNum][place] = livlv;

                                livlv.Item_Content++;
                            }
                        }
                    }
                }
                #endregion
                #region 初始化Workspace
                // The canvas shows the program whose number is the smallest key in NameDict;
                // NameDict must be non-empty and that key must be a program in Works, or Min or
                // the lookup throws.
                WorkSpace.Children.Clear();
                foreach (var item in Works[NameDict.Keys.Min()])
                {
                    // Null slots are left over from loop records sharing one slot and from skipped
                    // records.
                    if(item != null)
                        WorkSpace.Children.Add(item);
                }
                WorkSpace.Strokes.Clear();
                // Stroke slots beyond the last arrow stay null for the same reasons and are
                // skipped.
                foreach (var item in Works_Strokes[NameDict.Keys.Min()])
                {
                    if (item != null)
                        WorkSpace.Strokes.Add(item);
                }
                // Last_Button_Num, NumberNow and JumpToNumber all get the same smallest number or
                // its name, matching the program just put on the canvas.
                Last_Button_Num = NameDict.Keys.Min();
                NumberNow.Text = NameDict[NameDict.Keys.Min()];
                JumpToNumber.Text = NameDict[NameDict.Keys.Min()];
                #endregion

                // The program strip is rebuilt in ascending key order, since Works is a
                // SortedDictionary; every program number must have a name in NameDict, or the
                // lookup throws.
                NumberContainer.Children.Clear();
                foreach (var item in Works.Keys)
                {
                    NumberControl num = new NumberControl(NameDict[item], item);
                    num.NameChangedEvent += currentNumber_NameChangedEvent;
                    num.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                    // Each NumberControl gets a rename item and a delete item whose Tag carries
                    // the program number, so the handlers can tell which program was clicked.
                    ContextMenu menu1 = new ContextMenu();
                    MenuItem mi1 = new MenuItem();
                    MenuItem mi2 = new MenuItem();
                    mi1.Header = "重命名";
                    mi1.Click += NumberControlRename;
                    mi1.Tag = item;
                    menu1.Items.Add(mi1);

                    mi2.Header = "删除";
                    mi2.Click += NumberControlDelete;
                    mi2.Tag = item;
                    menu1.Items.Add(mi2);
                    num.ContextMenu = menu1;
                    NumberContainer.Children.Add(num);
                }
            }
        }
    }
}
