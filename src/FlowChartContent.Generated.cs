namespace WPFPriviRel {
    /// <summary>
    /// What the markup compiler would generate for FlowChartContent.xaml and no other file holds:
    /// the named elements that Connect (FlowChartContent.Connect.cs) sets, and InitializeComponent.
    /// </summary>
    public partial class FlowChartContent {

        internal WPFPriviRel.FlowChartContent Window;
        internal System.Windows.Media.Animation.BeginStoryboard AddPosMouseOn_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddPosOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard OnMouseLeftButtonDown1_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddLoopOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddLoopOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddLoopOnMouseLeftButtonUp_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddConnectorOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddConnectorOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard AddConnectorOnMouseLeftButtonUp_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NewFileOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NewFileOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NewFileImgOnMouseLeftButtonUp_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard OpenFileImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard OpenFileImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard SaveFileOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard SaveFileOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard ConnectImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard ConnectImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard DisconnectImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard DisconnectImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard DisconnectImgOnMouseLeftButtonUp_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard DownLoadImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard DownloadImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard UpLoadImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard UpLoadImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard ClearPosImgOnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard ClearPosImgOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NumberSet_OnMouseEnter_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NumberSetOnMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard NumberSet_OnMouseLeftButtonUp_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard matrixMouseButtonOn_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard matrixMouseLeave_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard matrixMouseButtonDown_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard usbMouseIn_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard usbMouseOut_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard usbMouseButtonDown_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard LetouttheTopMenu_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard SettingOpen_BeginStoryboard;
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.MenuItem Menu_Connect;
        internal System.Windows.Controls.MenuItem Menu_Disconnect;
        internal System.Windows.Controls.MenuItem ProofMenuItem;
        internal System.Windows.Controls.MenuItem Menu_Download;
        internal System.Windows.Controls.MenuItem Menu_Clear_Pos;
        internal System.Windows.Controls.MenuItem Menu_PrimalPositionDownload;
        internal System.Windows.Controls.MenuItem Menu_UploadPostions;
        internal System.Windows.Controls.RadioButton Menu_Button1;
        internal System.Windows.Controls.RadioButton Menu_Button2;
        internal System.Windows.Controls.RadioButton Menu_Button3;
        internal System.Windows.Controls.RadioButton Menu_Button4;
        internal System.Windows.Controls.RadioButton Menu_Button5;
        internal System.Windows.Controls.RadioButton Menu_Button6;
        internal System.Windows.Controls.RadioButton Menu_Button7;
        internal System.Windows.Controls.RadioButton Menu_Button8;
        internal System.Windows.Controls.RadioButton Menu_Button9;
        internal System.Windows.Controls.RadioButton Menu_Button0;
        internal System.Windows.Controls.RadioButton Menu_Button11;
        internal System.Windows.Controls.RadioButton Menu_Button12;
        internal System.Windows.Controls.RadioButton Menu_Button_UP;
        internal System.Windows.Controls.RadioButton Menu_Button_DOWN;
        internal System.Windows.Controls.RadioButton Menu_Button_LEFT;
        internal System.Windows.Controls.RadioButton Menu_Button_RIGHT;
        internal System.Windows.Controls.RadioButton Menu_Button_MENU;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort1;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort2;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort3;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort4;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort5;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort6;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort7;
        internal System.Windows.Controls.RadioButton Menu_Button_OuterPort8;
        internal System.Windows.Controls.Button ToolBarButton_Download;
        internal System.Windows.Controls.Button ToolBarButton_PrimePositionSet;
        internal System.Windows.Controls.Button SlimButton;
        internal System.Windows.Controls.Image SlimButton_Image;
        internal System.Windows.Controls.ScrollViewer WorkspaceViewer;
        internal System.Windows.Controls.Canvas Upward_Workspace_Gird;
        internal System.Windows.Controls.InkCanvas WorkSpace;
        internal System.Windows.Controls.Border MapTool;
        internal System.Windows.Controls.Canvas MiniMap;
        internal System.Windows.Shapes.Rectangle Dragger;
        internal System.Windows.Controls.Grid Side_Menu;
        internal System.Windows.Controls.Grid grid1;
        internal System.Windows.Controls.Button Button_1;
        internal System.Windows.Controls.Button Button_2;
        internal System.Windows.Controls.Button Button_3;
        internal System.Windows.Controls.Button Button_4;
        internal System.Windows.Controls.Button Button_5;
        internal System.Windows.Controls.Button Button_6;
        internal System.Windows.Controls.Button Button_7;
        internal System.Windows.Controls.Button Button_8;
        internal System.Windows.Controls.Button Button_9;
        internal System.Windows.Controls.Button Button_0;
        internal System.Windows.Controls.Button Button_10;
        internal System.Windows.Controls.Button Button_11;
        internal System.Windows.Controls.Button Button_Left;
        internal System.Windows.Controls.Button Button_Right;
        internal System.Windows.Controls.Button Button_Up;
        internal System.Windows.Controls.Button Button_Down;
        internal System.Windows.Controls.Button Button_Menu;
        internal System.Windows.Controls.Button Button_OuterPort_1;
        internal System.Windows.Controls.Button Button_OuterPort_2;
        internal System.Windows.Controls.Button Button_OuterPort_3;
        internal System.Windows.Controls.Button Button_OuterPort_4;
        internal System.Windows.Controls.Button Button_OuterPort_5;
        internal System.Windows.Controls.Button Button_OuterPort_6;
        internal System.Windows.Controls.Button Button_OuterPort_7;
        internal System.Windows.Controls.Button Button_OuterPort_8;
        internal System.Windows.Controls.Image AddPosImg;
        internal System.Windows.Controls.Image AddLoopImg;
        internal System.Windows.Controls.Image AddConnectorImg;
        internal System.Windows.Controls.TextBlock NumberNow;
        internal System.Windows.Controls.TextBox JumpToNumber;
        internal System.Windows.Controls.TextBlock NumberContent;
        internal System.Windows.Controls.StackPanel NumberContainer;
        internal System.Windows.Controls.Grid Top_Menu;
        internal System.Windows.Controls.Grid grid;
        internal System.Windows.Controls.Image NewFileImg;
        internal System.Windows.Controls.Image OpenFileImg;
        internal System.Windows.Controls.Image SaveFileImg;
        internal System.Windows.Controls.Image ConnectImg;
        internal System.Windows.Controls.Image DisconnectImg;
        internal System.Windows.Controls.Image DownloadImg;
        internal System.Windows.Controls.Image UpLoadImg;
        internal System.Windows.Controls.Grid DefaultGrid;
        internal System.Windows.Controls.Image SetDefaultPosImg;
        internal System.Windows.Controls.Image SetDefaultJeepPosImg;
        internal System.Windows.Controls.Image SetDefaultWalkPosImg;
        internal System.Windows.Controls.Image SetDefaultImg;
        internal System.Windows.Controls.Image ClearPosImg;
        internal System.Windows.Controls.Image NumberSetImg;
        internal System.Windows.Controls.Image FreeModeBtn;
        internal System.Windows.Controls.Image USBModeImg;
        internal System.Windows.Controls.Grid Coverboard;
        internal System.Windows.Controls.Grid CoverContent;
        internal System.Windows.Controls.Grid WarningGrid;
        internal System.Windows.Controls.TextBlock MessageTitle;
        internal System.Windows.Controls.TextBlock MessageContent;
        internal System.Windows.Controls.Button MessageConfirmButton;
        internal System.Windows.Controls.Grid DefaultSelectGrid;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/WPFPriviRel;component/flowchartcontent.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
    }
}
