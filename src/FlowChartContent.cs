/*
 * Builds the flowchart-editing window, whose fields hold the workspace items, their strokes and
 * connectors, the drag, connect and multi-select flags, and four 24-slot position arrays. The
 * constructor hides the default grid when no default config file exists, starts an idle background
 * worker and a thread running collect, listens for HID device-list changes and window closing,
 * builds the workspace right-click menu, seeds the position presets and adds the position editor
 * overlay. disconnect closes the HID stream and resets the presets and toolbar to their
 * disconnected state. GetCurrentNumber finds the lowest free key in NameDict, while Create_Rect
 * and Create_Loop build new items already wired to this window's mouse and menu handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO.Ports;
using System.Windows.Ink;
using System.Threading;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using HidSharp;
using HidSharp.Reports.Encodings;


namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        HidStream iStream;
        PositionEditControl PEC;
        private BackgroundWorker usbWorker;
        /// <summary>
        /// Workspace elements grouped under an int key; SortedDictionary keeps enumeration in
        /// ascending key order.
        /// </summary>
        private SortedDictionary<int, UIElement[]> Works = new SortedDictionary<int, UIElement[]>();

        /// <summary>
        /// Stroke groups kept under int keys in ascending order, separately from the UI elements in
        /// Works.
        /// </summary>
        private SortedDictionary<int, Stroke[]> Works_Strokes = new SortedDictionary<int, Stroke[]>();

        private SortedDictionary<int, ActionRectangle> Start_AR = new SortedDictionary<int, ActionRectangle>();
        private int Last_Button_Num = 1;
        private double DistanceY = 81;
        private bool Is_Dragging_Map = false;
        private bool Is_LeftMenu_Open = false;
        private bool Is_TopMenu_Open = true;
        private bool Is_Connecting = false;
        private bool _toConnetct = false;
        private bool Is_Multi_Chosen_Start=false;
        private bool Is_Multi_Chosen=false;
        private bool Is_Multi_Chosed=false;
        private bool Is_ConfigMenu_Opened = false;
        private DateTime currentVersionDate = new DateTime(2019, 9, 3);
        Thread iThread;

        private bool _isDown = false;
        private bool _isDoubleClick = false;
        private bool _isOverItem = false;
        private bool _isDragging = false;
        private bool _isLoopConnecting = false;
        private bool _toLoopConnect = false;
        private bool _isdropping = false;
        private bool _isdragout = false;

        Point _startPoint;
        Point Multi_Choose_Start_Point;
        Point Multi_Choose_Point1;
        Point Multi_Choose_Point2;
        Connector _Item_Connected_From;
        Connector _Item_Connected_To;
        Connector _LoopItem_Connector;
        LoopItemVerLabView Current_LoopItem;
        ActionRectangle Current_PosItem;
        Stroke LastStroke;
        Stroke Last_Up_Stroke;
        Stroke Last_Down_Stroke;
        Stroke Last_Loop_Stroke;
        private object ConnectTarget;
        private object Copy_Target;

        /// <summary>
        /// Each array has 24 slots. The constructor fills slots 0 to 19 of Proof_Positions and
        /// Proof_JeepPositions, zeroes slots 20 to 23 and zeroes all of Current_Positions.
        /// Proof_WalkPositions stays all zero until disconnect replaces it with another zeroed
        /// array.
        /// </summary>
        double[] Current_Positions = new double[24];
        double[] Proof_Positions = new double[24];
        double[] Proof_JeepPositions = new double[24];
        double[] Proof_WalkPositions = new double[24];

        bool _Rect_Loop_Move_Initialized=false;
        int ItemNumber = 0;
        private int ItemMoveType = 0;
        int LoopNumber = 0;
        private Object MoveTarget = new object();
        int ItemConnectionNumber = 0;
        /// <summary>
        /// Its keys are the numbers that GetCurrentNumber scans to find the lowest unused one, so
        /// keeping it sorted matters to that scan.
        /// </summary>
        SortedDictionary<int, String> NameDict = new SortedDictionary<int, String>();
        Collection<UIElement> Multi_Chose_Collection = new Collection<UIElement>();

        /*操作绘制连接线*/
        Collection<Connector> ConnectorCollection = new Collection<Connector>();
        Collection<Connector> Rectangle_LoopConnector_Collection = new Collection<Connector>();
        StrokeCollection Last_Rectangle_LoopStroks = new StrokeCollection();
        Point StartPoint = new Point(0, 0);
        Point EndPoint = new Point(0, 0);
        private int ConnectType = 0;
        StylusPoint Line_Start = new StylusPoint(0, 0);
        StylusPoint Line_End = new StylusPoint(0, 0);
        StylusPoint Cursor1_Start = new StylusPoint(0, 0);
        StylusPoint Cursor1_End = new StylusPoint(0, 0);
        StylusPoint Cursor2_Start = new StylusPoint(0, 0);
        StylusPoint Cursor2_End = new StylusPoint(0, 0);
        StylusPointCollection Lines = new StylusPointCollection();
        StrokeCollection _Strokes = new StrokeCollection();

        private int CopyType = 0;
        private Rectangle Choose_Rec = new System.Windows.Shapes.Rectangle();
        private LoopItemVerLabView CurrentLoopItem = new LoopItemVerLabView();
        private int Mode_Code = 1;

        public FlowChartContent(){
            this.InitializeComponent();
            // The path is built from the process's current working directory, so the check depends
            // on where the program was started from, not on where the executable lives.
            string config_path = Directory.GetCurrentDirectory() + "\\config\\default_config";
            if (!File.Exists(config_path)) { DefaultGrid.Visibility = Visibility.Collapsed; }
            
            
            this.SetDefaultImg.IsEnabled = false;
            // The default-position panel counts as open once its opening storyboard has run.
            (this.FindResource("SettingOpen") as Storyboard).Completed += new EventHandler(this.OpenMenu_Completed);
            
            // The worker's DoWork only sleeps. Any ReportProgress call would raise ProgressChanged
            // through the context captured when RunWorkerAsync ran, here the UI thread, so that
            // handler can touch controls.
            this.usbWorker = new System.ComponentModel.BackgroundWorker();
            this.usbWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.usbWorker_DoWork);
            this.usbWorker.WorkerReportsProgress = true;
            this.usbWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.usbWorker_ProgressChanged);
            // The worker loops only while isWorking is true, checking once per second, until
            // closing the window clears the flag.
            this.usbWorker.RunWorkerAsync();

            // The subscription is on HidSharp's process-wide local device list, so Local_Changed
            // runs whenever that list reports a device change, starting from construction.
            DeviceList.Local.Changed += new EventHandler<DeviceListChangedEventArgs>(Local_Changed);
            this.Closing += new CancelEventHandler(FlowChartContent_Closing);
            // The dragger is sized at one twentieth of the viewer in each direction; an 800 by 600
            // viewer gives a 40 by 30 dragger.
            Dragger.Width = this.WorkspaceViewer.Width / 20;
            Dragger.Height = this.WorkspaceViewer.Height / 20;
            
            /* 流程右键菜单添加内容 */
            DropShadowEffect e = new DropShadowEffect();
            // The workspace menu's items appear in the order they are added below: add action, add
            // loop, add special action, a separator, connect, a separator, then paste. Paste
            // starts disabled.
            ContextMenu your = new ContextMenu();
            your.Opacity = 0.8d;
            your.Effect = e;
            MenuItem Menu_AddMotion = new MenuItem();
            Menu_AddMotion.Header = "添加动作";
            Menu_AddMotion.Click += new RoutedEventHandler(this.Menu_AddMotion_Click);
            MenuItem Menu_AddLoop = new MenuItem();
            Menu_AddLoop.Header = "添加循环";
            Menu_AddLoop.Click += new RoutedEventHandler(this.Menu_AddLoop_Click);
            MenuItem Menu_AddSpecialPos = new MenuItem();
            Menu_AddSpecialPos.Header = "添加特殊动作";
            Menu_AddSpecialPos.Click += new RoutedEventHandler(this.Menu_AddSpecialPos_Click);
            MenuItem Menu_ConnectPos = new MenuItem();
            Menu_ConnectPos.Header = "连接模块";
            Menu_ConnectPos.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);
            Separator Menu_Line = new Separator();
            Separator Menu_Line1 = new Separator();
            MenuItem Menu_Parse = new MenuItem();
            Menu_Parse.Header = "粘贴";
            Menu_Parse.Click += new RoutedEventHandler(this.Menu_Prase_Click);
            Menu_Parse.IsEnabled = false;
            your.Items.Add(Menu_AddMotion);
            your.Items.Add(Menu_AddLoop);
            your.Items.Add(Menu_AddSpecialPos);
            your.Items.Add(Menu_Line);
            your.Items.Add(Menu_ConnectPos);
            your.Items.Add(Menu_Line1);
            your.Items.Add(Menu_Parse);
            this.WorkSpace.ContextMenu =your;

            /* 以下为初始化数据的内容 */
            Proof_Positions[0] = 125; Proof_Positions[1] = 125 ; Proof_Positions[2] = 215  ; Proof_Positions[3] = 145  ; Proof_Positions[4] = 125  ; Proof_Positions[5] = 125  ; Proof_Positions[6] = 125 ; Proof_Positions[7] = 35 ; Proof_Positions[8] = 105 ; Proof_Positions[9] = 125 ; Proof_Positions[10] =195 ; Proof_Positions[11] =150 ; Proof_Positions[12] =125 ; Proof_Positions[13] =165 ; Proof_Positions[14] =55 ; Proof_Positions[15] =100; Proof_Positions[16] =125 ; Proof_Positions[17] =85; Proof_Positions[18] =210 ; Proof_Positions[19] =180 ;
            Proof_Positions[20] = 0; // for a12
            for (int i = 0; i < 3; i++) { Proof_Positions[21 + i] = 0; } // 预留
            
            Proof_JeepPositions[0] = 125; Proof_JeepPositions[1] = 125; Proof_JeepPositions[2] = 35; Proof_JeepPositions[3] = 60; Proof_JeepPositions[4] = 125; Proof_JeepPositions[5] = 125; Proof_JeepPositions[6] = 125; Proof_JeepPositions[7] = 215; Proof_JeepPositions[8] = 190; Proof_JeepPositions[9] = 125; Proof_JeepPositions[10] = 195; Proof_JeepPositions[11] = 165; Proof_JeepPositions[12] = 215; Proof_JeepPositions[13] = 10; Proof_JeepPositions[14] = 55; Proof_JeepPositions[15] = 85; Proof_JeepPositions[16] = 35; Proof_JeepPositions[17] = 240; Proof_JeepPositions[18] = 40; Proof_JeepPositions[19] = 80;
            Proof_JeepPositions[20] = 0; // for a12
            for (int i = 0; i < 3; i++) { Proof_JeepPositions[21 + i] = 0; } // 预留

            // A new double array already holds zeros, so these assignments leave Current_Positions
            // as all zero in every slot.
            Current_Positions[0] = 0; Current_Positions[1] = 0; Current_Positions[2] = 0; Current_Positions[3] = 0; Current_Positions[4] = 0; Current_Positions[5] = 0; Current_Positions[6] = 0; Current_Positions[7] = 0; Current_Positions[8] = 0; Current_Positions[9] = 0; Current_Positions[10] = 0; Current_Positions[11] = 0; Current_Positions[12] = 0; Current_Positions[13] = 0; Current_Positions[14] = 0; Current_Positions[15] = 0; Current_Positions[16] = 0; Current_Positions[17] = 0; Current_Positions[18] = 0; Current_Positions[19] = 0;
            Current_Positions[20] = 0; // for a12
            for (int i = 0; i < 3; i++) { Current_Positions[21 + i] = 0; } // 预留
            // The thread is not marked as a background thread, so as a foreground thread it keeps
            // the process alive until collect returns. It starts before the position editor below
            // is created, so collect runs alongside the rest of construction.
            iThread = new Thread(new ThreadStart(collect)); iThread.Start();
            
            // The editor is added as a child of CoverContent, and its ExitEvent is routed to
            // PEC_ExitEvent.
            PEC = new PositionEditControl();
            PEC.ExitEvent += new PositionEditControl.ExitEventHandler(PEC_ExitEvent);
            CoverContent.Children.Add(PEC);
        }
        private void usbWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loop ends only when isWorking turns false, so the worker can finish up to about
            // one second after the flag changes.
            while (isWorking) { System.Threading.Thread.Sleep(1000); }
        }
        private void disconnect()
        {
            // Precondition: iStream must be non-null, because Close is called on it directly and a
            // null stream would throw before any of the reset below runs.
            iStream.Close();
            Thread.Sleep(100);
            iStream = null;
            // The three default arrays are replaced by fresh 24-slot arrays, so any code that
            // still holds the old arrays keeps the old values.
            Default_Positions = new double[24]; Default_JeepPositions = new double[24]; Default_WalkPositions = new double[24];
            for (int i = 0; i < 24; i++) { Default_Positions[i] = 0; }
            //slim default 
            Proof_Positions[0] = 115; Proof_Positions[1] = 125; Proof_Positions[2] = 70; Proof_Positions[3] = 140; Proof_Positions[4] = 125; Proof_Positions[5] = 135; Proof_Positions[6] = 125; Proof_Positions[7] = 180; Proof_Positions[8] = 110; Proof_Positions[9] = 125; Proof_Positions[10] = 165; Proof_Positions[11] = 125; Proof_Positions[12] = 200; Proof_Positions[13] = 125; Proof_Positions[14] = 85; Proof_Positions[15] = 125; Proof_Positions[16] = 50; Proof_Positions[17] = 125; Proof_Positions[18] = 40;
            for (int i = 0; i < 5; i++) { Proof_Positions[19+i]=0; }
            //big guard default
            Proof_JeepPositions[0] = 100; Proof_JeepPositions[1] = 125; Proof_JeepPositions[2] = 185; Proof_JeepPositions[3] = 75; Proof_JeepPositions[4] = 110; Proof_JeepPositions[5] = 150; Proof_JeepPositions[6] = 125; Proof_JeepPositions[7] = 65; Proof_JeepPositions[8] = 175; Proof_JeepPositions[9] = 110; Proof_JeepPositions[10] = 75; Proof_JeepPositions[11] = 125; Proof_JeepPositions[12] = 240; Proof_JeepPositions[13] = 125; Proof_JeepPositions[14] = 185; Proof_JeepPositions[15] = 125; Proof_JeepPositions[16] = 80; Proof_JeepPositions[17] = 125; Proof_JeepPositions[18] = 220;
            for (int i = 0; i < 5; i++) { Proof_JeepPositions[19 + i] = 0; }
            // The walk presets go back to an all-zero 24-slot array.
            Proof_WalkPositions = new double[24];
            Is_Connected = false;
            
            // Among these controls, only the connect button stays enabled after disconnecting, and
            // the default selection grid is hidden.
            this.DownloadImg.IsEnabled = false;
            this.ConnectImg.IsEnabled = true;
            this.DisconnectImg.IsEnabled = false;
            this.UpLoadImg.IsEnabled = false;
            this.ClearPosImg.IsEnabled = false;
            this.SetDefaultImg.IsEnabled = false;
            this.FreeModeBtn.IsEnabled = false;
            this.USBModeImg.IsEnabled = false;
            this.DefaultSelectGrid.Visibility = Visibility.Hidden;
            // The version date goes back to the value it had at construction.
            currentVersionDate = new DateTime(2019, 9, 3);
        }

        /// <summary>
        /// Scans the sorted keys upward from 0 and returns the first gap. With keys {0,1,3}, n goes
        /// 0 to 1 to 2, then 3 is greater than 2, so it returns 2. With {1,2} it returns 0 at once.
        /// With {0,1,2} or with no keys, the loop runs out and it returns 3 or 0. A negative key
        /// matches neither test and is skipped. The scan is correct only because the keys come out
        /// in ascending order.
        /// </summary>
        int GetCurrentNumber() {
            int n = 0;
            if (NameDict.Count > 0) { 
                int[] keyNumbers = NameDict.Keys.ToArray();
                for (int i=0;i<keyNumbers.Length;i++) { 
                    if (n==keyNumbers[i]) { n++; continue; }
                    if (n<keyNumbers[i]) { return n; }
                }            
            }
            return n;
        }

        ActionRectangle Create_Rect()
        {
            ActionRectangle New_Rect;
            // The rectangle receives the current ItemNumber, which is then advanced, so successive
            // calls in this code hand out consecutive numbers. Unlike GetCurrentNumber, this does
            // not reuse gaps left by removed items.
            New_Rect = new ActionRectangle(ItemNumber);
            ItemNumber++;
            // The rectangle's menu offers set as start, edit, connect, delete, clear connections
            // and copy, with separators between groups. Connect shares Menu_ConnetPos_Click with
            // the workspace and loop menus.
            ContextMenu RectGrid_Menu = new ContextMenu();
            DropShadowEffect Menu_eff = new DropShadowEffect();
            RectGrid_Menu.Effect = Menu_eff;
            RectGrid_Menu.Opacity = 0.8;

            MenuItem Menu_SetAsStart = new MenuItem();
            Menu_SetAsStart.Header = "设为开始";
            Menu_SetAsStart.Click += new RoutedEventHandler(this.Menu_SetAsStart_Click);
            Separator Menu_line1 = new Separator();

            MenuItem EditMenu = new MenuItem();
            EditMenu.Header = "编辑动作";
            EditMenu.Click += new RoutedEventHandler(this.EditMenu_Pos_Click);
            Separator Menu_line2 = new Separator();

            MenuItem Menu_Connect = new MenuItem();
            Menu_Connect.Header = "连接模块";
            Menu_Connect.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);
            Separator Menu_line3 = new Separator();

            MenuItem DeleteMenu = new MenuItem();
            DeleteMenu.Header = "删除模块";
            DeleteMenu.Click += new RoutedEventHandler(this.Menu_DeletePos_Click);

            MenuItem Menu_ClearConnect = new MenuItem();
            Menu_ClearConnect.Header = "清除连接";
            Menu_ClearConnect.Click += this.Clear_Connector_Click;

            MenuItem Menu_Copy = new MenuItem();
            Menu_Copy.Header = "复制";
            Menu_Copy.Click += this.Menu_Copy_Click;

            Separator Menu_line4 = new Separator();

            RectGrid_Menu.Items.Add(Menu_SetAsStart);
            RectGrid_Menu.Items.Add(Menu_line1);
            RectGrid_Menu.Items.Add(EditMenu);
            RectGrid_Menu.Items.Add(Menu_line2);
            RectGrid_Menu.Items.Add(Menu_Connect);
            RectGrid_Menu.Items.Add(Menu_line3);
            RectGrid_Menu.Items.Add(DeleteMenu);
            RectGrid_Menu.Items.Add(Menu_ClearConnect);
            RectGrid_Menu.Items.Add(Menu_line4);
            RectGrid_Menu.Items.Add(Menu_Copy);

            New_Rect.ContextMenu = RectGrid_Menu;

            // Both the preview and bubbling mouse-down events are hooked, so each press reaches
            // NewRect_PreviewMouseDown and NewRect_PreviewMouseLeftButtonDown before
            // NewRect_MouseLeftButtonDown.
            New_Rect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
            New_Rect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
            New_Rect.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
            New_Rect.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
            New_Rect.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
            New_Rect.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
            New_Rect.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);

            // Each new rectangle starts with a speed of 30 before the caller adjusts it.
            New_Rect.Item_Speed = 30;
            return New_Rect;
        }

        /// <summary>
        /// Unlike Create_Rect, this takes no number from ItemNumber. Hover uses the shared
        /// container enter and leave handlers, and the loop's menu gets no drop shadow.
        /// </summary>
        LoopItemVerLabView Create_Loop() {
            LoopItemVerLabView lv = new LoopItemVerLabView();
            lv.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_MouseLeftButtonDown);
            lv.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ActionRectangleContainer_MouseEnter);
            lv.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ActionRectangleContainer_MouseLeave);
            lv.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_PreviewMouseDown);
            lv.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.LIVLV_MouseLeftButtonUp);
            // The loop menu offers set loop count, connect, delete, clear connections and copy.
            // Delete, clear and copy go to loop-specific handlers rather than the rectangle's.
            ContextMenu LoopMenu1 = new ContextMenu();
            LoopMenu1.Opacity = 0.8;
            MenuItem Setting = new MenuItem();
            Setting.Header = "设置循环次数";
            Setting.Click += new RoutedEventHandler(this.Edit_Menu_Loop_Click);
            Separator Menu_TopLine = new Separator();
            MenuItem Menu_Connect = new MenuItem();
            Menu_Connect.Header = "连接模块";
            Menu_Connect.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);
            Separator Menu_Line2 = new Separator();
            MenuItem DeleteMenu = new MenuItem();
            DeleteMenu.Header = "删除模块";
            DeleteMenu.Click += new RoutedEventHandler(this.Menu_LoopDelete_Click);
            MenuItem Menu_ClearConnect = new MenuItem();
            Menu_ClearConnect.Header = "清除连接";
            Menu_ClearConnect.Click += this.Menu_LoopConnectorClear_Click;
            MenuItem Menu_Copy = new MenuItem();
            Menu_Copy.Header = "复制";
            Menu_Copy.Click += this.Loop_Copy_Click;
            Separator Menu_Line1 = new Separator();
            LoopMenu1.Items.Add(Setting);
            LoopMenu1.Items.Add(Menu_TopLine);
            LoopMenu1.Items.Add(Menu_Connect);
            LoopMenu1.Items.Add(Menu_Line2);
            LoopMenu1.Items.Add(DeleteMenu);
            LoopMenu1.Items.Add(Menu_ClearConnect);
            LoopMenu1.Items.Add(Menu_Line1);
            LoopMenu1.Items.Add(Menu_Copy);
            lv.ContextMenu = LoopMenu1;
            return lv;
        }
    }
}
