/*
 * Handles a click on the upload image: it opens a modal upload window and, if the upload succeeds,
 * rebuilds the whole flow chart from the records the window returns. Records are read in order and
 * grouped by their number field. Each run of one number becomes a program that starts with a start
 * rectangle, followed by action rectangles and loop containers chained by arrow strokes and
 * Connector objects. Elements, strokes and start rectangles are stored in Works, Works_Strokes and
 * Start_AR, keyed by program number. The locals is_looping and has_been_Connected track whether a
 * loop is still open and whether the last chained element was a loop. Afterwards the
 * lowest-numbered program is put on the canvas and the number list is rebuilt with one
 * NumberControl per program.
 */
namespace WPFPriviRel {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shell;
    
    
    public partial class FlowChartContent : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Rebuilds everything rather than merging: once an upload succeeds, the canvas and all
        /// three tables are emptied before any record is read, so the chart that was open before is
        /// discarded.
        /// </summary>
        private void UpLoadImg_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // The window receives the current stream and name table. ShowDialog blocks until the
            // window closes, so Is_Successed, NameDict and Up_Load_Datas are read only after the
            // upload has finished.
            UploadPositionWindow uploadwindow = new UploadPositionWindow(this.iStream, this.NameDict);
            uploadwindow.ShowDialog();
            // When the window closes without success, nothing below runs and the current chart,
            // tables and number list stay as they were.
            if (uploadwindow.Is_Successed) {
                // Program 1 is selected before the tables are replaced, as Open does.
                this.Menu_Button1.IsChecked = true;
                // A new SortedDictionary is built from the window's table, so later edits here do
                // not reach the window's dictionary. Its keys stay in ascending order, which the
                // Keys.Min lookups and the number list at the end depend on.
                this.NameDict = new SortedDictionary<int, string>(uploadwindow.NameDict);
                // The loop indexes this local array rather than the window's property.
                FlowChartContent.PosData[] positions = new FlowChartContent.PosData[uploadwindow.Up_Load_Datas.Length];
                uploadwindow.Up_Load_Datas.CopyTo(positions, 0);
                // Clearing the canvas and replacing Works, Works_Strokes and Start_AR with empty
                // tables means a program number missing from the upload disappears instead of
                // keeping its old elements.
                this.WorkSpace.Children.Clear();
                this.WorkSpace.Strokes.Clear();
                this.Works = new SortedDictionary<int, UIElement[]>();
                this.Works_Strokes = new SortedDictionary<int, Stroke[]>();
                this.Start_AR = new SortedDictionary<int, ActionRectangle>();
                
                #region 把上传进来的list分离成多个objectlist 然后存进works 利用number作为每个objectlist之间的区分标志
                // Layout cursor: each placed element goes at (Left, Top), and Top then moves down
                // by DistanceY. Once Top reaches 3800 the cursor wraps back to Top 100 in a column
                // 300 further right. Loop containers are placed 72 to the left of the cursor.
                double Left = 450.0, Top = 100.0;
                int size = positions.Length; //总量
                // Holds the number of the program being built. It starts at -1 so the first
                // record, for any other number, opens a new program.
                int current_position = -1;
                // item_number is the record count of the current program and sizes its arrays.
                // item_num is the next free slot in Works[current_position], but it stays on an
                // open loop's slot until that loop's end record arrives.
                int item_number = 0, item_num = 0;
                bool is_start_exist = false;       //用这个bool值判断是从普通结点开始还是start结点开始
                bool is_looping = false;//用这个值判断当前这个block是否正在loop内
                // True when the element last chained into the program is a loop container, false
                // when it is a start or action rectangle. It selects the Connector type and
                // whether the parent is cast to LoopItemVerLabView or ActionRectangle.
                bool has_been_Connected = false;
                
                // Records must arrive grouped by number. A record whose number differs from the
                // previous one opens a program, so a number that reappears after another would
                // start that program again and replace its arrays.
                for (int i = 0; i < size; i++) {
                    if (positions[i].number == 1 && !is_start_exist) { is_start_exist = true; }//判断文件中是否存在start结点  下面不会因为当前值为start而order为1所以判断为新的block
                    // The first record of each program becomes its start rectangle and supplies
                    // that rectangle's pose, speed, delay and music values.
                    if (current_position != positions[i].number) {//number不同说明进入新的block
                        //获取object数量 创建object列表
                        current_position = positions[i].number; item_number = 0;
                        // Every program is laid out from the same starting point, Left 450 and Top
                        // 100, whatever the previous program used.
                        Left = 450.0; Top = 100.0;
                        // Counts every record from here to the end that carries the same number.
                        // For example, numbers 1,1,1,2,2 give item_number 3 for program 1 and 2
                        // for program 2.
                        for (int j = i; j < size; j++)
                            if (positions[j].number == current_position) { item_number++; }
                        // Works gets one slot per record and Works_Strokes one fewer, because each
                        // arrow is stored at its parent's index and the last element has no
                        // outgoing arrow. With 3 records that is 3 element slots and 2 stroke
                        // slots. A loop spanning several records fills a single slot, so trailing
                        // slots can stay null, and the display code skips them.
                        Works[current_position] = new UIElement[item_number];
                        Works_Strokes[current_position] = new Stroke[item_number - 1];
                        // Starts the storyboard found under the key "maketostart" in the
                        // rectangle's resources. FindResource throws if that key cannot be
                        // resolved.
                        ActionRectangle newstart = new ActionRectangle(); Storyboard sb1 = newstart.FindResource("maketostart") as Storyboard; sb1.Begin();
                        // The start rectangle gets a fresh 24-slot array, and CopyTo copies the
                        // record's pose into it. A Pos longer than 24 makes CopyTo throw; a
                        // shorter one leaves the remaining slots at zero.
                        newstart.Position = new double[24];
                        positions[i].Pos.CopyTo(newstart.Position, 0);
                        newstart.Item_Speed = positions[i].Speed;
                        newstart.Item_Delay = positions[i].Delay;
                        newstart.Item_Music_Number = positions[i].Music_Number;
                        newstart.Item_Music_State = positions[i].Music_State;
                        // The start rectangle's menu wires clearing the start flag, editing,
                        // connecting, deleting and clearing connections to the window's handlers.
                        // Unlike top-level action rectangles, it has no set-as-start or copy
                        // entry.
                        var newmenu = new ContextMenu();
                        DropShadowEffect effect = new DropShadowEffect();
                        newmenu.Effect = effect;
                        newmenu.Opacity = 0.8;
                        MenuItem dessetstart = new MenuItem();
                        dessetstart.Header = "取消开始设定";
                        dessetstart.Click += Remove_Start_Flag_Click;
                        Separator separator = new Separator();
                        MenuItem editmenu = new MenuItem();
                        editmenu.Header = "编辑动作";
                        editmenu.Click += EditMenu_Pos_Click;
                        Separator separator1 = new Separator();
                        MenuItem conmenu = new MenuItem();
                        conmenu.Header = "连接模块";
                        conmenu.Click += Menu_ConnetPos_Click;
                        Separator separator2 = new Separator();
                        MenuItem deletemenu = new MenuItem();
                        deletemenu.Header = "删除模块";
                        deletemenu.Click += Menu_DeletePos_Click;
                        MenuItem clearconnectionmenu = new MenuItem();
                        clearconnectionmenu.Header = "清除连接";
                        clearconnectionmenu.Click += Clear_Connector_Click;
                        newmenu.Items.Add(dessetstart);
                        newmenu.Items.Add(separator);
                        newmenu.Items.Add(editmenu);
                        newmenu.Items.Add(separator1);
                        newmenu.Items.Add(conmenu);
                        newmenu.Items.Add(separator2);
                        newmenu.Items.Add(deletemenu);
                        newmenu.Items.Add(clearconnectionmenu);
                        newstart.ContextMenu = newmenu;
                        // Start rectangles use the same NewRect mouse handlers as top-level action
                        // rectangles, so pressing, releasing, hovering and double-clicking reach
                        // the same code for both.
                        newstart.MouseDoubleClick += NewRect_MouseDoubleClick;
                        newstart.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                        newstart.PreviewMouseDown += NewRect_PreviewMouseDown;
                        newstart.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                        newstart.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                        newstart.MouseEnter += NewRect_MouseEnter;
                        newstart.MouseLeave += NewRect_MouseLeave;
                        // Marks the rectangle as a program's start with its pose already set.
                        // Item_Belonged records the program number it heads.
                        newstart.Is_Start_Item = true;
                        newstart._Is_Seted = true;
                        InkCanvas.SetLeft(newstart, Left);
                        InkCanvas.SetTop(newstart, Top);
                        newstart._Is_Loop_End = true;
                        newstart.Item_Belonged = current_position;
                        // A speed above 199 marks a special action: 200 qualifies and 199 does
                        // not. Start and top-level rectangles then also replace their label text.
                        if (newstart.Item_Speed > 199) {
                            newstart.Is_Special_Item = true;
                            newstart.Text_Content.Text = "特殊动作";
                        }
                        // The start rectangle is kept in two places: in Start_AR under the program
                        // number, and at slot 0 of Works, so the next element's arrow uses slot 0
                        // as its parent.
                        Start_AR[current_position] = newstart;
                        Top = Top + DistanceY;
                        // Example: if a step takes Top from 3750 to 3800 or more, the next element
                        // goes to Top 100 and Left 750.
                        if (Top >= 3800) { Top = 100.0; Left = Left + 300; }
                        Works[current_position][0] = newstart;
                        // These per-program resets make the second record chain to slot 0 and
                        // never be treated as following a loop or as sitting inside one.
                        item_num = 1;
                        has_been_Connected = false;
                        is_looping = false;
                    }
                    else {
                        // Not inside an open loop: the record becomes either the first action of a
                        // new loop container or a standalone action rectangle.
                        if (!is_looping) {//这个block内为单个block或者循环前内部的动作
                            if (positions[i].Is_Loop_Start) {
                                // A loop-start record carries both the loop count and the loop's
                                // first action, so the container and its first inner rectangle are
                                // both built from it.
                                LoopItemVerLabView newloop = new LoopItemVerLabView(positions[i].Loop_Time);
                                // The container starts 64 high, which is room for one inner
                                // action; each later inner action adds another 64.
                                newloop.ActionRectangleContainer.Height = 64;
                                newloop.Loop_Number = positions[i].Loop_Time;
                                newloop.LoopNumberTextBlock.Text = positions[i].Loop_Time.ToString();
                                newloop.MouseLeftButtonDown += LIVLV_MouseLeftButtonDown;
                                newloop.MouseEnter += ActionRectangleContainer_MouseEnter;
                                newloop.MouseLeave += ActionRectangleContainer_MouseLeave;
                                newloop.PreviewMouseDown += LIVLV_PreviewMouseDown;
                                newloop.MouseLeftButtonUp += LIVLV_MouseLeftButtonUp;
                                var newmenu = new ContextMenu();
                                newmenu.Opacity = 0.8;
                                MenuItem setlooping = new MenuItem();
                                setlooping.Header = "设置循环次数";
                                setlooping.Click += Edit_Menu_Loop_Click;
                                Separator separator = new Separator();
                                MenuItem conmenu = new MenuItem();
                                conmenu.Header = "连接模块";
                                conmenu.Click += Menu_ConnetPos_Click;
                                Separator separator1 = new Separator();
                                MenuItem deletemenu = new MenuItem();
                                deletemenu.Header = "删除模块";
                                deletemenu.Click += Menu_LoopDelete_Click;
                                MenuItem clearconnectionmenu = new MenuItem();
                                clearconnectionmenu.Header = "清除连接";
                                clearconnectionmenu.Click += Menu_LoopConnectorClear_Click;
                                MenuItem copymenu = new MenuItem();
                                copymenu.Header = "复制";
                                copymenu.Click += Loop_Copy_Click;
                                Separator separator2 = new Separator();
                                newmenu.Items.Add(setlooping);
                                newmenu.Items.Add(separator);
                                newmenu.Items.Add(conmenu);
                                newmenu.Items.Add(separator1);
                                newmenu.Items.Add(deletemenu);
                                newmenu.Items.Add(clearconnectionmenu);
                                newmenu.Items.Add(separator2);
                                newmenu.Items.Add(copymenu);
                                newloop.ContextMenu = newmenu;
                                // Inner actions use the in-loop mouse handlers and a shorter menu
                                // with only edit and delete. They get no arrows of their own; the
                                // container is what takes part in the chain.
                                ActionRectangle block = new ActionRectangle();
                                block.MouseDoubleClick += InLoopRect_MouseDoubleClick;
                                block.PreviewMouseDown += NewRect_PreviewMouseDown;
                                block.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                block.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                var loopitemmenu = new ContextMenu();
                                DropShadowEffect effect = new DropShadowEffect();
                                loopitemmenu.Effect = effect;
                                loopitemmenu.Opacity = 0.8;
                                MenuItem editmenu = new MenuItem();
                                editmenu.Header = "编辑动作";
                                editmenu.Click += EditMenu_Pos_Click;
                                Separator separator3 = new Separator();
                                MenuItem deletemenu1 = new MenuItem();
                                deletemenu1.Header = "删除模块";
                                deletemenu1.Click += EditMenu_inLoopPos_Delete_Cliced;
                                loopitemmenu.Items.Add(editmenu);
                                loopitemmenu.Items.Add(separator3);
                                loopitemmenu.Items.Add(deletemenu1);
                                block.ContextMenu = loopitemmenu;
                                // Inner actions are numbered by their index in the container
                                // starting from 0, while the visible label starts from 1.
                                // Item_Content is the container's running count and also the next
                                // free index in PosesinLoop.
                                block.Item_Number = newloop.Item_Content;
                                block.Text_Content.Text = (newloop.Item_Content + 1).ToString();
                                block.Item_Delay = positions[i].Delay;
                                block.Item_Speed = positions[i].Speed;
                                block.Item_Music_State = positions[i].Music_State;
                                block.Item_Music_Number = positions[i].Music_Number;
                                if (block.Item_Speed > 199) { block.Is_Special_Item = true; }
                                // Copies exactly 24 values from the record, so Pos must hold at
                                // least 24 of them.
                                for (int j = 0; j < 24; j++) { block.Position[j] = positions[i].Pos[j]; }
                                block._Is_Seted = true;
                                // Is_In_Loop marks the rectangle as living in the container's own
                                // canvas rather than directly in WorkSpace.
                                block.Is_In_Loop = true;
                                newloop.ActionRectangleContainer.Children.Add(block);
                                newloop.PosesinLoop[newloop.Item_Content] = block;
                                // Inner actions are stacked at x 20 and y 10 plus 64 per index, so
                                // indices 0, 1 and 2 sit at 10, 74 and 138 inside the container.
                                InkCanvas.SetLeft(block, 20);
                                InkCanvas.SetTop(block, 10 + newloop.Item_Content * 64);
                                newloop.Item_Content++;
                                // The container takes the current slot, but item_num does not
                                // advance here. While the loop stays open, later records find the
                                // container again at Works[current_position][item_num].
                                Works[current_position][item_num] = newloop;
                                // If the same record also ends the loop, the container is complete
                                // at once and is placed and chained now. Otherwise the loop stays
                                // open and the following records are added to it.
                                if(!positions[i].Is_Loop_End) {
                                    is_looping = true;
                                }
                                else { //!这边默认循环结束后一定还存在其他结点 从而该结点可以连接其他结点    把下一个的插入放在结尾处理
                                    // Placed 72 to the left of the cursor at the current Top,
                                    // after which the cursor advances one step.
                                    InkCanvas.SetLeft(newloop, Left - 72);
                                    InkCanvas.SetTop(newloop, Top);
                                    Top = Top + DistanceY;
                                    if (Top >= 3800) { Top = 100.0; Left = Left + 300; }
                                    // Both branches draw the same arrow. After a loop, the
                                    // connection is OnlyEnd_Loop with a LoopItemVerLabView parent;
                                    // after a rectangle, it is OnlyEnd_Normal with an
                                    // ActionRectangle parent.
                                    if (has_been_Connected) {
                                        //创建连接线
                                        newloop.Item_Be_Connected = true;
                                        // Top has already advanced by DistanceY, so Top -
                                        // DistanceY is the new element's top. With Top at 100
                                        // before placement, the shaft runs down x Left+48 from y
                                        // 73 to 100, and the barbs at x Left+45 and Left+51, y 94,
                                        // form a downward arrowhead.
                                        StylusPoint stp1 = new StylusPoint(Left + 48, Top - 27 - DistanceY);
                                        StylusPoint stp2 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp3 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp4 = new StylusPoint(Left + 48 - 3, Top - DistanceY - 6);
                                        StylusPoint stp5 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp6 = new StylusPoint(Left + 48 + 3, Top - DistanceY - 6);
                                        StylusPointCollection stpc = new StylusPointCollection();
                                        stpc.Add(stp1); stpc.Add(stp2); stpc.Add(stp3); stpc.Add(stp4); stpc.Add(stp5); stpc.Add(stp6);
                                        Stroke newstroke = new Stroke(stpc);
                                        // Every connector arrow in this method is a 4-unit aqua
                                        // line drawn as a normal stroke, not as a highlighter.
                                        newstroke.DrawingAttributes.Width = 4;
                                        newstroke.DrawingAttributes.Height = 4;
                                        newstroke.DrawingAttributes.Color = Colors.Aqua;
                                        newstroke.DrawingAttributes.IsHighlighter = false;
                                        // The Connector links both ends: the child's _connect_from
                                        // and the parent's _connect_to hold the same object, which
                                        // also keeps the stroke.
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                        connector.Child = newloop; var prav = Works[current_position][item_num - 1] as LoopItemVerLabView;
                                        connector.Parent = prav;
                                        newloop._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true;
                                        Works[current_position][item_num - 1] = prav;
                                        // Storing the stroke at the parent's index keeps the rule
                                        // that Works_Strokes[p][k] is the arrow leaving
                                        // Works[p][k].
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    else {
                                        //创建连接线
                                        newloop.Item_Be_Connected = true;
                                        StylusPoint stp1 = new StylusPoint(Left + 48, Top - 27 - DistanceY);
                                        StylusPoint stp2 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp3 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp4 = new StylusPoint(Left + 48 - 3, Top - DistanceY - 6);
                                        StylusPoint stp5 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp6 = new StylusPoint(Left + 48 + 3, Top - DistanceY - 6);
                                        StylusPointCollection stpc = new StylusPointCollection();
                                        stpc.Add(stp1); stpc.Add(stp2); stpc.Add(stp3); stpc.Add(stp4); stpc.Add(stp5); stpc.Add(stp6);
                                        Stroke newstroke = new Stroke(stpc);
                                        newstroke.DrawingAttributes.Width = 4;
                                        newstroke.DrawingAttributes.Height = 4;
                                        newstroke.DrawingAttributes.Color = Colors.Aqua;
                                        newstroke.DrawingAttributes.IsHighlighter = false;
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                        connector.Child = newloop; var prav = Works[current_position][item_num - 1] as ActionRectangle;
                                        connector.Parent = prav;
                                        newloop._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true;
                                        Works[current_position][item_num - 1] = prav;
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    // The completed container's slot is kept and item_num moves
                                    // past it. Top gets an extra 146 of room below the container,
                                    // and has_been_Connected tells the next element that its
                                    // parent is a loop.
                                    Works[current_position][item_num] = newloop;
                                    item_num = item_num + 1;
                                    Top = Top + 146; has_been_Connected = true;
                                }
                                // Stays set only while the loop is still open. A one-action loop
                                // whose end was already handled leaves following records outside
                                // the loop.
                                is_looping = !positions[i].Is_Loop_End;
                            }
                            else {
                                //singleblock
                                if (positions[i].Pos != null)
                                {
                                    // Top-level action rectangles take the running ItemNumber and
                                    // advance it, so this counter keeps increasing across every
                                    // program in the upload.
                                    ActionRectangle newRect = new ActionRectangle(ItemNumber);
                                    ItemNumber++;
                                    // Top-level rectangles get the full menu, which also offers
                                    // set-as-start and copy.
                                    var menu = new ContextMenu();
                                    DropShadowEffect effect = new DropShadowEffect();
                                    menu.Effect = effect;
                                    menu.Opacity = 0.8;
                                    MenuItem setstartpos = new MenuItem();
                                    setstartpos.Header = "设为开始";
                                    setstartpos.Click += Menu_SetAsStart_Click;
                                    Separator separator0 = new Separator();
                                    MenuItem editmenu = new MenuItem();
                                    editmenu.Header = "编辑动作";
                                    editmenu.Click += EditMenu_Pos_Click;
                                    Separator separator = new Separator();
                                    MenuItem conmenu = new MenuItem();
                                    conmenu.Header = "连接模块";
                                    conmenu.Click += Menu_ConnetPos_Click;
                                    Separator separator1 = new Separator();
                                    MenuItem deletemenu = new MenuItem();
                                    deletemenu.Header = "删除模块";
                                    deletemenu.Click += Menu_DeletePos_Click;
                                    MenuItem clearconnectionmenu = new MenuItem();
                                    clearconnectionmenu.Header = "清除连接";
                                    clearconnectionmenu.Click += Clear_Connector_Click;
                                    MenuItem copymenu = new MenuItem();
                                    copymenu.Header = "复制";
                                    copymenu.Click += Menu_Copy_Click;
                                    Separator separator2 = new Separator();
                                    menu.Items.Add(setstartpos);
                                    menu.Items.Add(separator0);
                                    menu.Items.Add(editmenu);
                                    menu.Items.Add(separator);
                                    menu.Items.Add(conmenu);
                                    menu.Items.Add(separator1);
                                    menu.Items.Add(deletemenu);
                                    menu.Items.Add(clearconnectionmenu);
                                    menu.Items.Add(separator2);
                                    menu.Items.Add(copymenu);
                                    newRect.ContextMenu = menu;
                                    newRect.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                                    newRect.PreviewMouseDown += NewRect_PreviewMouseDown;
                                    newRect.MouseDoubleClick += NewRect_MouseDoubleClick;
                                    newRect.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                                    newRect.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                                    newRect.MouseEnter += NewRect_MouseEnter;
                                    newRect.MouseLeave += NewRect_MouseLeave;

                                    // Placed at the cursor, which then moves down one step,
                                    // wrapping at 3800.
                                    InkCanvas.SetLeft(newRect, Left); InkCanvas.SetTop(newRect, Top);
                                    Top = Top + DistanceY;
                                    if (Top >= 3800) { Top = 100.0; Left = Left + 300; }
                                    for (int j = 0; j < 24; j++) { newRect.Position[j] = positions[i].Pos[j]; }
                                    newRect.Item_Speed = positions[i].Speed;
                                    newRect.Item_Delay = positions[i].Delay;
                                    newRect.Item_Music_Number = positions[i].Music_Number;
                                    newRect.Item_Music_State = positions[i].Music_State;
                                    if (newRect.Item_Speed > 199) {
                                        newRect.Is_Special_Item = true;
                                        newRect.Text_Content.Text = "特殊动作";
                                    }
                                    newRect.Item_be_Connected = true;              //此值永为真
                                    newRect._Is_Seted = true;
                                    // Same arrow shape as for loop containers: a shaft at x
                                    // Left+48 that ends on the new rectangle's top edge and starts
                                    // 27 above it, with barbs 3 to each side and 6 up.
                                    StylusPoint stp1 = new StylusPoint(Left + 48, Top - 27 - DistanceY);
                                    StylusPoint stp2 = new StylusPoint(Left + 48, Top - DistanceY);
                                    StylusPoint stp3 = new StylusPoint(Left + 48, Top - DistanceY);
                                    StylusPoint stp4 = new StylusPoint(Left + 48 - 3, Top - DistanceY - 6);
                                    StylusPoint stp5 = new StylusPoint(Left + 48, Top - DistanceY);
                                    StylusPoint stp6 = new StylusPoint(Left + 48 + 3, Top - DistanceY - 6);
                                    StylusPointCollection stpc = new StylusPointCollection();
                                    stpc.Add(stp1); stpc.Add(stp2); stpc.Add(stp3); stpc.Add(stp4); stpc.Add(stp5); stpc.Add(stp6);
                                    Stroke newstroke = new Stroke(stpc);
                                    newstroke.DrawingAttributes.Width = 4;
                                    newstroke.DrawingAttributes.Height = 4;
                                    newstroke.DrawingAttributes.Color = Colors.Aqua;
                                    newstroke.DrawingAttributes.IsHighlighter = false;
                                    
                                    // A rectangle after a rectangle, including the start
                                    // rectangle, is an AB connection. After a completed loop it is
                                    // EndNormal_AB, and the parent is cast to LoopItemVerLabView.
                                    if (!has_been_Connected) {
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.AB;
                                        connector.Child = newRect; var prav = Works[current_position][item_num - 1] as ActionRectangle;
                                        connector.Parent = prav;
                                        newRect._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true; Works[current_position][item_num - 1] = prav;
                                        Works[current_position][item_num] = newRect;
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    else {
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.EndNormal_AB;
                                        connector.Child = newRect; var prav = Works[current_position][item_num - 1] as LoopItemVerLabView;
                                        connector.Parent = prav; newRect._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true; Works[current_position][item_num - 1] = prav;
                                        Works[current_position][item_num] = newRect;
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    // The chain now ends on a rectangle, and item_num moves to the
                                    // next free slot.
                                    has_been_Connected = false; item_num = item_num + 1;
                                }
                                else {
                                    // A record with no pose produces no element, slot or arrow.
                                    // item_num, the cursor and has_been_Connected are unchanged,
                                    // so the next record chains to the same parent.
                                    continue;
                                }
                            }
                        }
                        else {//循环中内部动作和结束部分
                            // Inside an open loop: the record either closes the loop, adding its
                            // final action, or adds a middle action.
                            if (positions[i].Is_Loop_End) {
                                is_looping = false;
                                // A record flagged as both loop start and loop end while a loop is
                                // open only clears is_looping; nothing is added for it.
                                if (!positions[i].Is_Loop_Start) {                       //非空循环结点结束
                                    // The open container is the one left in the current slot when
                                    // its loop-start record was read.
                                    var current_Lor = Works[current_position][item_num] as LoopItemVerLabView;
                                    // Grows the container by one 64-high row before its final
                                    // action is added.
                                    current_Lor.ActionRectangleContainer.Height = current_Lor.ActionRectangleContainer.Height + 64;
                                    // Loop_Seted marks the container as closed by an end record.
                                    current_Lor.Loop_Seted = true;
                                    ActionRectangle block = new ActionRectangle(ItemNumber);
                                    block.MouseDoubleClick += InLoopRect_MouseDoubleClick;
                                    block.PreviewMouseDown += NewRect_PreviewMouseDown;
                                    block.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                    block.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                    var loopitemmenu = new ContextMenu();
                                    DropShadowEffect effect = new DropShadowEffect();
                                    loopitemmenu.Effect = effect;
                                    loopitemmenu.Opacity = 0.8;
                                    MenuItem editmenu = new MenuItem();
                                    editmenu.Header = "编辑动作";
                                    editmenu.Click += EditMenu_Pos_Click;
                                    Separator separator3 = new Separator();
                                    MenuItem deletemenu1 = new MenuItem();
                                    deletemenu1.Header = "删除模块";
                                    deletemenu1.Click += EditMenu_inLoopPos_Delete_Cliced;
                                    loopitemmenu.Items.Add(editmenu);
                                    loopitemmenu.Items.Add(separator3);
                                    loopitemmenu.Items.Add(deletemenu1);
                                    block.ContextMenu = loopitemmenu;
                                    block.Item_Number = current_Lor.Item_Content;
                                    block.Text_Content.Text = (current_Lor.Item_Content + 1).ToString();
                                    block.Item_Delay = positions[i].Delay;
                                    block.Item_Speed = positions[i].Speed;
                                    block.Item_Music_State = positions[i].Music_State;
                                    block.Item_Music_Number = positions[i].Music_Number;
                                    if (block.Item_Speed > 199) { block.Is_Special_Item = true; }
                                    for (int j = 0; j < 24; j++) { block.Position[j] = positions[i].Pos[j]; }
                                    block._Is_Seted = true;
                                    block.Is_In_Loop = true;
                                    current_Lor.ActionRectangleContainer.Children.Add(block);
                                    current_Lor.PosesinLoop[current_Lor.Item_Content] = block;
                                    InkCanvas.SetLeft(block, 20);
                                    // Uses the count before it is incremented, so the final action
                                    // lands one row below the last middle action, for example at y
                                    // 138 as the third action.
                                    InkCanvas.SetTop(block, 10 + current_Lor.Item_Content * 64);
                                    current_Lor.Item_Content++;

                                    // The container's canvas position is set only now, when the
                                    // loop is closed, at 72 left of the cursor and the current
                                    // Top.
                                    InkCanvas.SetLeft(current_Lor, Left - 72);
                                    InkCanvas.SetTop(current_Lor, Top);
                                    Top = Top + DistanceY;
                                    if (Top >= 3800) { Top = 100.0; Left = Left + 300; }
                                    // Chained exactly like a one-action loop: OnlyEnd_Loop if the
                                    // previous element is a loop, OnlyEnd_Normal if it is a
                                    // rectangle.
                                    if (has_been_Connected) {
                                        //创建连接线
                                        current_Lor.Item_Be_Connected = true;
                                        StylusPoint stp1 = new StylusPoint(Left + 48, Top - 27 - DistanceY);
                                        StylusPoint stp2 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp3 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp4 = new StylusPoint(Left + 48 - 3, Top - DistanceY - 6);
                                        StylusPoint stp5 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp6 = new StylusPoint(Left + 48 + 3, Top - DistanceY - 6);
                                        StylusPointCollection stpc = new StylusPointCollection();
                                        stpc.Add(stp1); stpc.Add(stp2); stpc.Add(stp3); stpc.Add(stp4); stpc.Add(stp5); stpc.Add(stp6);
                                        Stroke newstroke = new Stroke(stpc);
                                        newstroke.DrawingAttributes.Width = 4;
                                        newstroke.DrawingAttributes.Height = 4;
                                        newstroke.DrawingAttributes.Color = Colors.Aqua;
                                        newstroke.DrawingAttributes.IsHighlighter = false;
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                        connector.Child = current_Lor;
                                        var prav = Works[current_position][item_num - 1] as LoopItemVerLabView;
                                        connector.Parent = prav;
                                        current_Lor._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true;
                                        Works[current_position][item_num - 1] = prav;
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    else {
                                        //创建连接线
                                        current_Lor.Item_Be_Connected = true;
                                        StylusPoint stp1 = new StylusPoint(Left + 48, Top - 27 - DistanceY);
                                        StylusPoint stp2 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp3 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp4 = new StylusPoint(Left + 48 - 3, Top - DistanceY - 6);
                                        StylusPoint stp5 = new StylusPoint(Left + 48, Top - DistanceY);
                                        StylusPoint stp6 = new StylusPoint(Left + 48 + 3, Top - DistanceY - 6);
                                        StylusPointCollection stpc = new StylusPointCollection();
                                        stpc.Add(stp1); stpc.Add(stp2); stpc.Add(stp3); stpc.Add(stp4); stpc.Add(stp5); stpc.Add(stp6);
                                        Stroke newstroke = new Stroke(stpc);
                                        newstroke.DrawingAttributes.Width = 4;
                                        newstroke.DrawingAttributes.Height = 4;
                                        newstroke.DrawingAttributes.Color = Colors.Aqua;
                                        newstroke.DrawingAttributes.IsHighlighter = false;
                                        FlowChartContent.Connector connector = new FlowChartContent.Connector();
                                        connector.ConnectorStroke = newstroke; connector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                        connector.Child = current_Lor;
                                        var prav = Works[current_position][item_num - 1] as ActionRectangle;
                                        connector.Parent = prav;
                                        current_Lor._connect_from = connector; prav._connect_to = connector;
                                        prav.Item_Connected = true;
                                        Works[current_position][item_num - 1] = prav;
                                        Works_Strokes[current_position][item_num - 1] = newstroke;
                                    }
                                    // Advancing item_num releases the container's slot. With the
                                    // extra 146, the next element sits DistanceY plus 146 below
                                    // the container's top, unless the cursor wraps to a new
                                    // column.
                                    Works[current_position][item_num] = current_Lor;
                                    item_num = item_num + 1;
                                    Top = Top + 146;
                                    has_been_Connected = true;
                                }
                            }
                            else {
                                // Middle action: it is appended to the open container in its slot,
                                // and nothing is placed on WorkSpace or chained yet.
                                var current_Lor = Works[current_position][item_num] as LoopItemVerLabView;
                                current_Lor.ActionRectangleContainer.Height = current_Lor.ActionRectangleContainer.Height + 64;
                                // Middle actions are built with the parameterless constructor, the
                                // same as a loop's first action.
                                ActionRectangle block = new ActionRectangle();
                                block.Is_In_Loop = true;
                                block._Is_Seted = true;
                                block.Item_Speed = positions[i].Speed;
                                block.Item_Delay = positions[i].Delay;
                                block.Item_Music_State = positions[i].Music_State;
                                block.Item_Music_Number = positions[i].Music_Number;
                                if (block.Item_Speed > 199) { block.Is_Special_Item = true; }
                                for (int j = 0; j < 24; j++) { block.Position[j] = positions[i].Pos[j]; }
                                block.MouseDoubleClick += InLoopRect_MouseDoubleClick;
                                block.PreviewMouseDown += NewRect_PreviewMouseDown;
                                block.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                                block.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                                var loopitemmenu = new ContextMenu();
                                DropShadowEffect effect = new DropShadowEffect();
                                loopitemmenu.Effect = effect;
                                loopitemmenu.Opacity = 0.8;
                                MenuItem editmenu = new MenuItem();
                                editmenu.Header = "编辑动作";
                                editmenu.Click += EditMenu_Pos_Click;
                                Separator separator3 = new Separator();
                                MenuItem deletemenu1 = new MenuItem();
                                deletemenu1.Header = "删除模块";
                                deletemenu1.Click += EditMenu_inLoopPos_Delete_Cliced;
                                loopitemmenu.Items.Add(editmenu);
                                loopitemmenu.Items.Add(separator3);
                                loopitemmenu.Items.Add(deletemenu1);
                                block.ContextMenu = loopitemmenu;
                                block.Item_Number = current_Lor.Item_Content;
                                block.Text_Content.Text = (current_Lor.Item_Content + 1).ToString();
                                current_Lor.ActionRectangleContainer.Children.Add(block);
                                current_Lor.PosesinLoop[current_Lor.Item_Content] = block;
                                // Same stacking rule as the first action: x 20, and y 10 plus 64
                                // per index.
                                InkCanvas.SetLeft(block, 20);
                                InkCanvas.SetTop(block, 10 + current_Lor.Item_Content * 64);
                                // Stores the same container back in its slot. item_num still
                                // points there, so the next record inside the loop finds it.
                                Works[current_position][item_num] = current_Lor;
                                current_Lor.Item_Content++;
                            }
                        }
                    }
                }
                #endregion
                //此时Works Works_Strokes Start_AR都存有数据
                
                this.WorkSpace.Children.Clear();
                // Only the lowest-numbered program goes on the canvas; for a SortedDictionary,
                // Keys.Min() is its first key. NameDict must not be empty, because Min on an empty
                // key set throws InvalidOperationException.
                if (this.Works.ContainsKey(this.NameDict.Keys.Min())) {
                    foreach(UIElement temp in this.Works[this.NameDict.Keys.Min()]) {
                        // Skips null slots left where a multi-record loop used one slot for
                        // several records.
                        if (temp != null) this.WorkSpace.Children.Add(temp);
                    }
                }
                // Adds that program's arrows to the canvas, skipping null entries in Works_Strokes
                // the same way.
                this.WorkSpace.Strokes.Clear();
                if (this.Works_Strokes.ContainsKey(this.NameDict.Keys.Min())) {
                    foreach (Stroke temp in this.Works_Strokes[this.NameDict.Keys.Min()]) {
                        if (temp != null) this.WorkSpace.Strokes.Add(temp);
                    }
                }
                // Last_Button_Num records which program is now on the canvas, and both text fields
                // show that program's name.
                this.Last_Button_Num = this.NameDict.Keys.Min();
                this.NumberNow.Text = this.NameDict[this.NameDict.Keys.Min()];
                this.JumpToNumber.Text = this.NameDict[this.NameDict.Keys.Min()];
                // The number list is rebuilt from scratch so that it matches the uploaded
                // programs.
                this.NumberContainer.Children.Clear();
                // One NumberControl per program in Works, in ascending number order. Every such
                // number needs a name in NameDict, or the indexer throws KeyNotFoundException.
                foreach (int key in this.Works.Keys) {
                    var temp_numcontrol = new NumberControl(this.NameDict[key], key);
                    // Name changes and clicks on each control go to handlers shared by all the
                    // controls.
                    temp_numcontrol.NameChangedEvent += currentNumber_NameChangedEvent;
                    temp_numcontrol.MouseLeftButtonUp += currentNumber_MouseLeftButtonUp;
                    var contextmenu = new ContextMenu();
                    MenuItem menuitem1 = new MenuItem();
                    menuitem1.Header = "重命名";
                    menuitem1.Click += NumberControlRename;
                    // The Tag holds the program number, so the shared rename and delete handlers
                    // can tell which program's menu was used.
                    menuitem1.Tag = key;
                    contextmenu.Items.Add(menuitem1);
                    MenuItem menuitem2 = new MenuItem();
                    menuitem2.Header = "删除";
                    menuitem2.Click += NumberControlDelete;
                    menuitem2.Tag = key;
                    contextmenu.Items.Add(menuitem2);
                    temp_numcontrol.ContextMenu = contextmenu;
                    NumberContainer.Children.Add(temp_numcontrol);
                }
            }
        }
    }
}
