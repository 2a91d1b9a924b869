/*
 * Resets the flow chart editor to an empty workspace when the new-file image is clicked. The
 * handler clears the canvas, its ink strokes and the name lookup. It then swaps every per-program
 * dictionary, connector collection and stroke record for a fresh instance. Finally it sets all
 * interaction flags, counters and points back to their start values, so the next edit begins as if
 * on a newly opened window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;

namespace WPFPriviRel
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        private void NewFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Program 1's left button is selected first, so it is the one checked and
            // highlighted when numbering restarts at 1 below.
            Menu_Button1.IsChecked = true;
            // The workspace holds both child elements and ink strokes, so both must be cleared to
            // leave it blank.
            WorkSpace.Children.Clear();
            WorkSpace.Strokes.Clear(); 
            NameDict.Clear();

            // New empty int-keyed dictionaries replace the old ones rather than being cleared, and
            // Last_Button_Num restarts at 1 to match the checked first button.
            Works = new SortedDictionary<int, UIElement[]>();
            Works_Strokes = new SortedDictionary<int, Stroke[]>();
            Start_AR = new SortedDictionary<int, ActionRectangle>();
            Last_Button_Num = 1;

            // Dropping these flags keeps a drag, drop or connection that was in progress before
            // the reset from continuing on the empty canvas.
            _isDown = false;
            _isDoubleClick = false;
            _isOverItem = false;
            _isDragging = false;

            _isLoopConnecting = false;
            _toLoopConnect = false;
            _isdropping = false;
            _isdragout = false;

            // Reallocating the arrays at their fixed sizes of 100 and 24 leaves every entry zero.
            Data = new double[100];
            Current_Positions = new double[24];

            _startPoint = new Point();        
            ItemNumber = 0;
            ItemMoveType = 0;

            LoopNumber = 0;
            _Item_Connected_From = new Connector();
            _Item_Connected_To = new Connector();
            _LoopItem_Connector = new Connector();
            MoveTarget = new object();

            Current_LoopItem = new LoopItemVerLabView();
            Current_PosItem = new ActionRectangle();

            ItemConnectionNumber = 0;
            ConnectorCollection = new Collection<Connector>();
            Rectangle_LoopConnector_Collection = new Collection<Connector>();
            Last_Rectangle_LoopStroks = new StrokeCollection();

            StartPoint = new Point(0, 0);
            EndPoint = new Point(0, 0);

            Is_Connecting = false;
            _toConnetct = false;

            ConnectType = 0;

            Line_Start = new StylusPoint(0, 0);
            Line_End = new StylusPoint(0, 0);

            Cursor1_Start = new StylusPoint(0, 0);
            Cursor1_End = new StylusPoint(0, 0);
            Cursor2_Start = new StylusPoint(0, 0);
            Cursor2_End = new StylusPoint(0, 0);
            Lines = new StylusPointCollection();
            _Strokes = new StrokeCollection();

            // Null here means no previous stroke or connect target exists.
            LastStroke = null;
            Last_Up_Stroke = null;
            Last_Down_Stroke = null;
            Last_Loop_Stroke = null;
            ConnectTarget = null;
            CurrentLoopItem = new LoopItemVerLabView();

            Multi_Choose_Point1 = new Point(0, 0);
            Multi_Choose_Point2 = new Point(0, 0);
            Multi_Choose_Start_Point = new Point(0, 0);
            // This collection is cleared in place rather than replaced.
            Multi_Chose_Collection.Clear();
            Is_Multi_Chosed = false;
            Is_Multi_Chosen = false;
            Is_Multi_Chosen_Start = false;
            NumberContainer.Children.Clear();
            // Both number boxes show "1", matching Last_Button_Num.
            NumberNow.Text = "1";
            JumpToNumber.Text = "1";
        }
    }
}
