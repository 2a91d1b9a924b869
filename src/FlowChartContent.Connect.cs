#pragma warning disable 1591

namespace WPFPriviRel {
    
    
    /// <summary>
    /// FlowChartContent
    /// </summary>
    public partial class FlowChartContent : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Window = ((WPFPriviRel.FlowChartContent)(target));
            return;
            case 2:
            this.AddPosMouseOn_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 3:
            this.AddPosOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 4:
            this.OnMouseLeftButtonDown1_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 5:
            this.AddLoopOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 6:
            this.AddLoopOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 7:
            this.AddLoopOnMouseLeftButtonUp_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 8:
            this.AddConnectorOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 9:
            this.AddConnectorOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 10:
            this.AddConnectorOnMouseLeftButtonUp_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 11:
            this.NewFileOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 12:
            this.NewFileOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 13:
            this.NewFileImgOnMouseLeftButtonUp_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 14:
            this.OpenFileImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 15:
            this.OpenFileImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 16:
            this.SaveFileOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 17:
            this.SaveFileOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 18:
            this.ConnectImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 19:
            this.ConnectImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 20:
            this.DisconnectImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 21:
            this.DisconnectImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 22:
            this.DisconnectImgOnMouseLeftButtonUp_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 23:
            this.DownLoadImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 24:
            this.DownloadImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 25:
            this.UpLoadImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 26:
            this.UpLoadImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 27:
            this.ClearPosImgOnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 28:
            this.ClearPosImgOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 29:
            this.NumberSet_OnMouseEnter_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 30:
            this.NumberSetOnMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 31:
            this.NumberSet_OnMouseLeftButtonUp_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 32:
            this.matrixMouseButtonOn_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 33:
            this.matrixMouseLeave_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 34:
            this.matrixMouseButtonDown_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 35:
            this.usbMouseIn_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 36:
            this.usbMouseOut_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 37:
            this.usbMouseButtonDown_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 38:
            this.LetouttheTopMenu_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 39:
            this.SettingOpen_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
            return;
            case 40:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            
            #line 158 "..\..\MainWindow.xaml"
            this.LayoutRoot.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.LayoutRoot_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 41:
            
            #line 167 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += (s, a) => this.NewFileImg_MouseLeftButtonUp(s, null);
            
            #line default
            #line hidden
            return;
            case 42:
            
            #line 168 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.Menu_Open_File_Clicked);
            
            #line default
            #line hidden
            return;
            case 43:
            
            #line 171 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += (s, a) => this.SaveFileImg_MouseLeftButtonUp(s, null);
            
            #line default
            #line hidden
            return;
            case 44:
            
            #line 172 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.Menu_Quit_Clicked);
            
            #line default
            #line hidden
            return;
            case 45:
            this.Menu_Connect = ((System.Windows.Controls.MenuItem)(target));
            
            #line 177 "..\..\MainWindow.xaml"
            this.Menu_Connect.Click += new System.Windows.RoutedEventHandler(this.Connect_Clicked);
            
            #line default
            #line hidden
            return;
            case 46:
            this.Menu_Disconnect = ((System.Windows.Controls.MenuItem)(target));
            
            #line 180 "..\..\MainWindow.xaml"
            this.Menu_Disconnect.Click += new System.Windows.RoutedEventHandler(this.Close_Connect_Clicked);
            
            #line default
            #line hidden
            return;
            case 47:
            this.ProofMenuItem = ((System.Windows.Controls.MenuItem)(target));
            
            #line 183 "..\..\MainWindow.xaml"
            this.ProofMenuItem.Click += new System.Windows.RoutedEventHandler(this.ProofMenuItem_Click);
            
            #line default
            #line hidden
            return;
            case 48:
            this.Menu_Download = ((System.Windows.Controls.MenuItem)(target));
            
            #line 186 "..\..\MainWindow.xaml"
            this.Menu_Download.Click += (s, a) => { if (this.DownloadImg.IsEnabled) this.DownloadImg_MouseLeftButtonUp(s, null); };
            
            #line default
            #line hidden
            return;
            case 49:
            this.Menu_Clear_Pos = ((System.Windows.Controls.MenuItem)(target));
            
            #line 187 "..\..\MainWindow.xaml"
            this.Menu_Clear_Pos.Click += new System.Windows.RoutedEventHandler(this.Menu_Clear_Pos_Click);
            
            #line default
            #line hidden
            return;
            case 50:
            this.Menu_PrimalPositionDownload = ((System.Windows.Controls.MenuItem)(target));
            
            #line 188 "..\..\MainWindow.xaml"
            this.Menu_PrimalPositionDownload.Click += new System.Windows.RoutedEventHandler(this.Menu_DownLoadPrimalPosition_Click);
            
            #line default
            #line hidden
            return;
            case 51:
            this.Menu_UploadPostions = ((System.Windows.Controls.MenuItem)(target));
            
            #line 189 "..\..\MainWindow.xaml"
            this.Menu_UploadPostions.Click += new System.Windows.RoutedEventHandler(this.Menu_UploadPostions_Click);
            
            #line default
            #line hidden
            return;
            case 52:
            this.Menu_Button1 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 208 "..\..\MainWindow.xaml"
            this.Menu_Button1.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button1_Checked);
            
            #line default
            #line hidden
            return;
            case 53:
            this.Menu_Button2 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 211 "..\..\MainWindow.xaml"
            this.Menu_Button2.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button2_Checked);
            
            #line default
            #line hidden
            return;
            case 54:
            this.Menu_Button3 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 214 "..\..\MainWindow.xaml"
            this.Menu_Button3.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button3_Checked);
            
            #line default
            #line hidden
            return;
            case 55:
            this.Menu_Button4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 217 "..\..\MainWindow.xaml"
            this.Menu_Button4.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button4_Checked);
            
            #line default
            #line hidden
            return;
            case 56:
            this.Menu_Button5 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 220 "..\..\MainWindow.xaml"
            this.Menu_Button5.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button5_Checked);
            
            #line default
            #line hidden
            return;
            case 57:
            this.Menu_Button6 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 223 "..\..\MainWindow.xaml"
            this.Menu_Button6.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button6_Checked);
            
            #line default
            #line hidden
            return;
            case 58:
            this.Menu_Button7 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 226 "..\..\MainWindow.xaml"
            this.Menu_Button7.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button7_Checked);
            
            #line default
            #line hidden
            return;
            case 59:
            this.Menu_Button8 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 229 "..\..\MainWindow.xaml"
            this.Menu_Button8.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button8_Checked);
            
            #line default
            #line hidden
            return;
            case 60:
            this.Menu_Button9 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 232 "..\..\MainWindow.xaml"
            this.Menu_Button9.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button9_Checked);
            
            #line default
            #line hidden
            return;
            case 61:
            this.Menu_Button0 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 235 "..\..\MainWindow.xaml"
            this.Menu_Button0.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button0_Checked);
            
            #line default
            #line hidden
            return;
            case 62:
            this.Menu_Button11 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 238 "..\..\MainWindow.xaml"
            this.Menu_Button11.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button11_Checked);
            
            #line default
            #line hidden
            return;
            case 63:
            this.Menu_Button12 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 241 "..\..\MainWindow.xaml"
            this.Menu_Button12.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button12_Checked);
            
            #line default
            #line hidden
            return;
            case 64:
            this.Menu_Button_UP = ((System.Windows.Controls.RadioButton)(target));
            
            #line 244 "..\..\MainWindow.xaml"
            this.Menu_Button_UP.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_UP_Checked);
            
            #line default
            #line hidden
            return;
            case 65:
            this.Menu_Button_DOWN = ((System.Windows.Controls.RadioButton)(target));
            
            #line 247 "..\..\MainWindow.xaml"
            this.Menu_Button_DOWN.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_DOWN_Checked);
            
            #line default
            #line hidden
            return;
            case 66:
            this.Menu_Button_LEFT = ((System.Windows.Controls.RadioButton)(target));
            
            #line 250 "..\..\MainWindow.xaml"
            this.Menu_Button_LEFT.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_LEFT_Checked);
            
            #line default
            #line hidden
            return;
            case 67:
            this.Menu_Button_RIGHT = ((System.Windows.Controls.RadioButton)(target));
            
            #line 253 "..\..\MainWindow.xaml"
            this.Menu_Button_RIGHT.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_RIGHT_Checked);
            
            #line default
            #line hidden
            return;
            case 68:
            this.Menu_Button_MENU = ((System.Windows.Controls.RadioButton)(target));
            
            #line 256 "..\..\MainWindow.xaml"
            this.Menu_Button_MENU.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_MENU_Checked);
            
            #line default
            #line hidden
            return;
            case 69:
            this.Menu_Button_OuterPort1 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 267 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort1.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort1_Checked);
            
            #line default
            #line hidden
            return;
            case 70:
            this.Menu_Button_OuterPort2 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 270 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort2.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort2_Checked);
            
            #line default
            #line hidden
            return;
            case 71:
            this.Menu_Button_OuterPort3 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 273 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort3.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort3_Checked);
            
            #line default
            #line hidden
            return;
            case 72:
            this.Menu_Button_OuterPort4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 276 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort4.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort4_Checked);
            
            #line default
            #line hidden
            return;
            case 73:
            this.Menu_Button_OuterPort5 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 279 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort5.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort5_Checked);
            
            #line default
            #line hidden
            return;
            case 74:
            this.Menu_Button_OuterPort6 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 282 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort6.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort6_Checked);
            
            #line default
            #line hidden
            return;
            case 75:
            this.Menu_Button_OuterPort7 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 285 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort7.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort7_Checked);
            
            #line default
            #line hidden
            return;
            case 76:
            this.Menu_Button_OuterPort8 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 288 "..\..\MainWindow.xaml"
            this.Menu_Button_OuterPort8.Checked += new System.Windows.RoutedEventHandler(this.Menu_Button_OuterPort8_Checked);
            
            #line default
            #line hidden
            return;
            case 77:
            
            #line 328 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += (s, a) => this.NewFileImg_MouseLeftButtonUp(s, null);
            
            #line default
            #line hidden
            return;
            case 78:
            
            #line 329 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Menu_Open_File_Clicked);
            
            #line default
            #line hidden
            return;
            case 79:
            
            #line 332 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += (s, a) => this.SaveFileImg_MouseLeftButtonUp(s, null);
            
            #line default
            #line hidden
            return;
            case 80:
            this.ToolBarButton_Download = ((System.Windows.Controls.Button)(target));
            
            #line 338 "..\..\MainWindow.xaml"
            this.ToolBarButton_Download.Click += (s, a) => { if (this.DownloadImg.IsEnabled) this.DownloadImg_MouseLeftButtonUp(s, null); };
            
            #line default
            #line hidden
            return;
            case 81:
            this.ToolBarButton_PrimePositionSet = ((System.Windows.Controls.Button)(target));
            
            #line 339 "..\..\MainWindow.xaml"
            this.ToolBarButton_PrimePositionSet.Click += new System.Windows.RoutedEventHandler(this.Menu_DownLoadPrimalPosition_Click);
            
            #line default
            #line hidden
            return;
            case 82:
            this.SlimButton = ((System.Windows.Controls.Button)(target));
            
            #line 344 "..\..\MainWindow.xaml"
            this.SlimButton.Click += new System.Windows.RoutedEventHandler(this.SlimButton_Click);
            
            #line default
            #line hidden
            return;
            case 83:
            this.SlimButton_Image = ((System.Windows.Controls.Image)(target));
            return;
            case 84:
            this.WorkspaceViewer = ((System.Windows.Controls.ScrollViewer)(target));
            
            #line 352 "..\..\MainWindow.xaml"
            this.WorkspaceViewer.SizeChanged += new System.Windows.SizeChangedEventHandler(this.WorkspaceViewer_SizeChanged);
            
            #line default
            #line hidden
            return;
            case 85:
            this.Upward_Workspace_Gird = ((System.Windows.Controls.Canvas)(target));
            
            #line 358 "..\..\MainWindow.xaml"
            this.Upward_Workspace_Gird.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.Upward_Workspace_Gird_MouseLeftButtonUp);
            
            #line default
            #line hidden
            
            #line 358 "..\..\MainWindow.xaml"
            this.Upward_Workspace_Gird.MouseLeave += new System.Windows.Input.MouseEventHandler(this.Upward_Workspace_Gird_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 86:
            this.WorkSpace = ((System.Windows.Controls.InkCanvas)(target));
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.WorkSpace_PreviewMouseMove_Handler);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.WorkSpace_PreviewMouseLeftButtonUp_Handler);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.MouseMove += new System.Windows.Input.MouseEventHandler(this.WorkSpace_MouseMove_Handler);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.WorkSpace_MouseLeftButtonUp_Handler);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.WorkSpace_MouseLeftButtonDown);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.MouseLeave += new System.Windows.Input.MouseEventHandler(this.WorkSpace_MouseLeave);
            
            #line default
            #line hidden
            
            #line 367 "..\..\MainWindow.xaml"
            this.WorkSpace.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.WorkSpace_MouseWheel);
            
            #line default
            #line hidden
            return;
            case 87:
            this.MapTool = ((System.Windows.Controls.Border)(target));
            return;
            case 88:
            this.MiniMap = ((System.Windows.Controls.Canvas)(target));
            
            #line 383 "..\..\MainWindow.xaml"
            this.MiniMap.MouseMove += new System.Windows.Input.MouseEventHandler(this.MiniMap_MouseMove);
            
            #line default
            #line hidden
            
            #line 383 "..\..\MainWindow.xaml"
            this.MiniMap.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MiniMap_MouseLeave);
            
            #line default
            #line hidden
            
            #line 383 "..\..\MainWindow.xaml"
            this.MiniMap.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.MiniMap_MouseLeftButtonUp);
            
            #line default
            #line hidden
            
            #line 383 "..\..\MainWindow.xaml"
            this.MiniMap.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.MiniMap_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 89:
            this.Dragger = ((System.Windows.Shapes.Rectangle)(target));
            
            #line 391 "..\..\MainWindow.xaml"
            this.Dragger.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Dragger_MouseLeftButtonDown);
            
            #line default
            #line hidden
            
            #line 391 "..\..\MainWindow.xaml"
            this.Dragger.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.Dragger_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 90:
            this.Side_Menu = ((System.Windows.Controls.Grid)(target));
            return;
            case 91:
            this.grid1 = ((System.Windows.Controls.Grid)(target));
            
            #line 433 "..\..\MainWindow.xaml"
            this.grid1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.LeftMenu_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 92:
            this.Button_1 = ((System.Windows.Controls.Button)(target));
            
            #line 451 "..\..\MainWindow.xaml"
            this.Button_1.Click += new System.Windows.RoutedEventHandler(this.Button_1_Clicked);
            
            #line default
            #line hidden
            return;
            case 93:
            this.Button_2 = ((System.Windows.Controls.Button)(target));
            
            #line 454 "..\..\MainWindow.xaml"
            this.Button_2.Click += new System.Windows.RoutedEventHandler(this.Button_2_Clicked);
            
            #line default
            #line hidden
            return;
            case 94:
            this.Button_3 = ((System.Windows.Controls.Button)(target));
            
            #line 457 "..\..\MainWindow.xaml"
            this.Button_3.Click += new System.Windows.RoutedEventHandler(this.Button_3_Clicked);
            
            #line default
            #line hidden
            return;
            case 95:
            this.Button_4 = ((System.Windows.Controls.Button)(target));
            
            #line 460 "..\..\MainWindow.xaml"
            this.Button_4.Click += new System.Windows.RoutedEventHandler(this.Button_4_Clicked);
            
            #line default
            #line hidden
            return;
            case 96:
            this.Button_5 = ((System.Windows.Controls.Button)(target));
            
            #line 463 "..\..\MainWindow.xaml"
            this.Button_5.Click += new System.Windows.RoutedEventHandler(this.Button_5_Clicked);
            
            #line default
            #line hidden
            return;
            case 97:
            this.Button_6 = ((System.Windows.Controls.Button)(target));
            
            #line 466 "..\..\MainWindow.xaml"
            this.Button_6.Click += new System.Windows.RoutedEventHandler(this.Button_6_Clicked);
            
            #line default
            #line hidden
            return;
            case 98:
            this.Button_7 = ((System.Windows.Controls.Button)(target));
            
            #line 469 "..\..\MainWindow.xaml"
            this.Button_7.Click += new System.Windows.RoutedEventHandler(this.Button_7_Clicked);
            
            #line default
            #line hidden
            return;
            case 99:
            this.Button_8 = ((System.Windows.Controls.Button)(target));
            
            #line 472 "..\..\MainWindow.xaml"
            this.Button_8.Click += new System.Windows.RoutedEventHandler(this.Button_8_Clicked);
            
            #line default
            #line hidden
            return;
            case 100:
            this.Button_9 = ((System.Windows.Controls.Button)(target));
            
            #line 475 "..\..\MainWindow.xaml"
            this.Button_9.Click += new System.Windows.RoutedEventHandler(this.Button_9_Clicked);
            
            #line default
            #line hidden
            return;
            case 101:
            this.Button_0 = ((System.Windows.Controls.Button)(target));
            
            #line 478 "..\..\MainWindow.xaml"
            this.Button_0.Click += new System.Windows.RoutedEventHandler(this.Button_0_Clicked);
            
            #line default
            #line hidden
            return;
            case 102:
            this.Button_10 = ((System.Windows.Controls.Button)(target));
            
            #line 481 "..\..\MainWindow.xaml"
            this.Button_10.Click += new System.Windows.RoutedEventHandler(this.Button_10_Click);
            
            #line default
            #line hidden
            return;
            case 103:
            this.Button_11 = ((System.Windows.Controls.Button)(target));
            
            #line 487 "..\..\MainWindow.xaml"
            this.Button_11.Click += new System.Windows.RoutedEventHandler(this.Button_11_Click);
            
            #line default
            #line hidden
            return;
            case 104:
            this.Button_Left = ((System.Windows.Controls.Button)(target));
            
            #line 490 "..\..\MainWindow.xaml"
            this.Button_Left.Click += new System.Windows.RoutedEventHandler(this.Button_Left_Click);
            
            #line default
            #line hidden
            return;
            case 105:
            this.Button_Right = ((System.Windows.Controls.Button)(target));
            
            #line 493 "..\..\MainWindow.xaml"
            this.Button_Right.Click += new System.Windows.RoutedEventHandler(this.Button_Right_Click);
            
            #line default
            #line hidden
            return;
            case 106:
            this.Button_Up = ((System.Windows.Controls.Button)(target));
            
            #line 496 "..\..\MainWindow.xaml"
            this.Button_Up.Click += new System.Windows.RoutedEventHandler(this.Button_Up_Click);
            
            #line default
            #line hidden
            return;
            case 107:
            this.Button_Down = ((System.Windows.Controls.Button)(target));
            
            #line 499 "..\..\MainWindow.xaml"
            this.Button_Down.Click += new System.Windows.RoutedEventHandler(this.Button_Down_Click);
            
            #line default
            #line hidden
            return;
            case 108:
            this.Button_Menu = ((System.Windows.Controls.Button)(target));
            
            #line 502 "..\..\MainWindow.xaml"
            this.Button_Menu.Click += new System.Windows.RoutedEventHandler(this.Button_Menu_Click);
            
            #line default
            #line hidden
            return;
            case 109:
            this.Button_OuterPort_1 = ((System.Windows.Controls.Button)(target));
            
            #line 505 "..\..\MainWindow.xaml"
            this.Button_OuterPort_1.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_1_Click);
            
            #line default
            #line hidden
            return;
            case 110:
            this.Button_OuterPort_2 = ((System.Windows.Controls.Button)(target));
            
            #line 508 "..\..\MainWindow.xaml"
            this.Button_OuterPort_2.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_2_Click);
            
            #line default
            #line hidden
            return;
            case 111:
            this.Button_OuterPort_3 = ((System.Windows.Controls.Button)(target));
            
            #line 511 "..\..\MainWindow.xaml"
            this.Button_OuterPort_3.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_3_Click);
            
            #line default
            #line hidden
            return;
            case 112:
            this.Button_OuterPort_4 = ((System.Windows.Controls.Button)(target));
            
            #line 514 "..\..\MainWindow.xaml"
            this.Button_OuterPort_4.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_4_Click);
            
            #line default
            #line hidden
            return;
            case 113:
            this.Button_OuterPort_5 = ((System.Windows.Controls.Button)(target));
            
            #line 517 "..\..\MainWindow.xaml"
            this.Button_OuterPort_5.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_5_Click);
            
            #line default
            #line hidden
            return;
            case 114:
            this.Button_OuterPort_6 = ((System.Windows.Controls.Button)(target));
            
            #line 520 "..\..\MainWindow.xaml"
            this.Button_OuterPort_6.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_6_Click);
            
            #line default
            #line hidden
            return;
            case 115:
            this.Button_OuterPort_7 = ((System.Windows.Controls.Button)(target));
            
            #line 523 "..\..\MainWindow.xaml"
            this.Button_OuterPort_7.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_7_Click);
            
            #line default
            #line hidden
            return;
            case 116:
            this.Button_OuterPort_8 = ((System.Windows.Controls.Button)(target));
            
            #line 526 "..\..\MainWindow.xaml"
            this.Button_OuterPort_8.Click += new System.Windows.RoutedEventHandler(this.Button_OuterPort_8_Click);
            
            #line default
            #line hidden
            return;
            case 117:
            this.AddPosImg = ((System.Windows.Controls.Image)(target));
            
            #line 583 "..\..\MainWindow.xaml"
            this.AddPosImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.AddPosImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 118:
            this.AddLoopImg = ((System.Windows.Controls.Image)(target));
            
            #line 586 "..\..\MainWindow.xaml"
            this.AddLoopImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.AddLoopImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 119:
            this.AddConnectorImg = ((System.Windows.Controls.Image)(target));
            
            #line 589 "..\..\MainWindow.xaml"
            this.AddConnectorImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.AddConnectorImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 120:
            this.NumberNow = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 121:
            this.JumpToNumber = ((System.Windows.Controls.TextBox)(target));
            
            #line 599 "..\..\MainWindow.xaml"
            this.JumpToNumber.LostFocus += new System.Windows.RoutedEventHandler(this.JumpToNumber_LostFocus);
            
            #line default
            #line hidden
            
            #line 599 "..\..\MainWindow.xaml"
            this.JumpToNumber.KeyDown += new System.Windows.Input.KeyEventHandler(this.JumpToNumber_KeyDown);
            
            #line default
            #line hidden
            
            #line 599 "..\..\MainWindow.xaml"
            this.JumpToNumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.JumpToNumber_TextChanged);
            
            #line default
            #line hidden
            return;
            case 122:
            this.NumberContent = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 123:
            this.NumberContainer = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 124:
            this.Top_Menu = ((System.Windows.Controls.Grid)(target));
            return;
            case 125:
            this.grid = ((System.Windows.Controls.Grid)(target));
            
            #line 759 "..\..\MainWindow.xaml"
            this.grid.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.TopMenu_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 126:
            this.NewFileImg = ((System.Windows.Controls.Image)(target));
            
            #line 793 "..\..\MainWindow.xaml"
            this.NewFileImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.NewFileImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 127:
            this.OpenFileImg = ((System.Windows.Controls.Image)(target));
            
            #line 798 "..\..\MainWindow.xaml"
            this.OpenFileImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenFileImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 128:
            this.SaveFileImg = ((System.Windows.Controls.Image)(target));
            
            #line 803 "..\..\MainWindow.xaml"
            this.SaveFileImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.SaveFileImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 129:
            this.ConnectImg = ((System.Windows.Controls.Image)(target));
            
            #line 808 "..\..\MainWindow.xaml"
            this.ConnectImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ConnectImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 130:
            this.DisconnectImg = ((System.Windows.Controls.Image)(target));
            
            #line 813 "..\..\MainWindow.xaml"
            this.DisconnectImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DisconnectImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 131:
            this.DownloadImg = ((System.Windows.Controls.Image)(target));
            
            #line 818 "..\..\MainWindow.xaml"
            this.DownloadImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DownloadImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 132:
            this.UpLoadImg = ((System.Windows.Controls.Image)(target));
            
            #line 823 "..\..\MainWindow.xaml"
            this.UpLoadImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.UpLoadImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 133:
            this.DefaultGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 134:
            this.SetDefaultPosImg = ((System.Windows.Controls.Image)(target));
            return;
            case 135:
            this.SetDefaultJeepPosImg = ((System.Windows.Controls.Image)(target));
            return;
            case 136:
            this.SetDefaultWalkPosImg = ((System.Windows.Controls.Image)(target));
            return;
            case 137:
            this.SetDefaultImg = ((System.Windows.Controls.Image)(target));
            
            #line 851 "..\..\MainWindow.xaml"
            this.SetDefaultImg.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 138:
            this.ClearPosImg = ((System.Windows.Controls.Image)(target));
            
            #line 860 "..\..\MainWindow.xaml"
            this.ClearPosImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ClearPosImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 139:
            this.NumberSetImg = ((System.Windows.Controls.Image)(target));
            
            #line 867 "..\..\MainWindow.xaml"
            this.NumberSetImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.NumberSet_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 140:
            this.FreeModeBtn = ((System.Windows.Controls.Image)(target));
            
            #line 876 "..\..\MainWindow.xaml"
            this.FreeModeBtn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.FreeModeBtn_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 141:
            this.USBModeImg = ((System.Windows.Controls.Image)(target));
            
            #line 885 "..\..\MainWindow.xaml"
            this.USBModeImg.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.USBModeImg_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 142:
            this.Coverboard = ((System.Windows.Controls.Grid)(target));
            return;
            case 143:
            this.CoverContent = ((System.Windows.Controls.Grid)(target));
            return;
            case 144:
            this.WarningGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 145:
            this.MessageTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 146:
            this.MessageContent = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 147:
            this.MessageConfirmButton = ((System.Windows.Controls.Button)(target));
            
            #line 930 "..\..\MainWindow.xaml"
            this.MessageConfirmButton.Click += new System.Windows.RoutedEventHandler(this.MessageConfirmButton_Click);
            
            #line default
            #line hidden
            return;
            case 148:
            this.DefaultSelectGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 149:
            
            #line 947 "..\..\MainWindow.xaml"
            ((System.Windows.Shapes.Rectangle)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 150:
            
            #line 949 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 151:
            
            #line 958 "..\..\MainWindow.xaml"
            ((System.Windows.Shapes.Rectangle)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultJJeepPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 152:
            
            #line 960 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultJJeepPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 153:
            
            #line 968 "..\..\MainWindow.xaml"
            ((System.Windows.Shapes.Rectangle)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultWalkPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 154:
            
            #line 970 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SetDefaultWalkPosImg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 155:
            
            #line 979 "..\..\MainWindow.xaml"
            ((System.Windows.Shapes.Ellipse)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CloseDefaultSelectGridMouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 156:
            
            #line 982 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CloseDefaultSelectGridMouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        private static bool isWorking = true;
        
        private static bool Is_Connected = false;
        
        private static double[] Data = new double[100];
        
        private static double[] Default_Positions = new double[24];
        
        private static double[] Default_JeepPositions = new double[24];
        
        private static double[] Default_WalkPositions = new double[24];
        
        public struct Connector {
            public object Parent;
            public object Child;
            public System.Windows.Ink.Stroke ConnectorStroke;
            public int ConnectionType;
            public int ConnectionNumber;
        }
        
        public struct PosData {
            public int number;
            public string Name;
            public int[] Pos;
            public int Speed;
            public int Delay;
            public int Loop_Time;
            public bool Is_Loop_Start;
            public bool Is_Loop_End;
            public int Music_State;
            public int Music_Number;
        }
    }
}
