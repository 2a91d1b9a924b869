using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    /// <summary>
    /// The handlers that the right-click menus and the blocks are hooked to.
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// What a Connector joins, stored in its int ConnectionType.
        /// </summary>
        public static class ConnectorType
        {
            public const int AB = 1;              //模块到模块
            public const int OnlyEnd_Normal = 2;  //模块到循环
            public const int OnlyEnd_Loop = 3;    //循环到循环
            public const int EndNormal_AB = 4;    //循环到模块
        }

        #region 画布右键菜单
        // The workspace menu's entries put the new element where the pointer is, 48 left and 27
        // up of it as a dragged block sits (WorkSpace_PreviewMouseMove_Handler), and insert
        // blocks at index 0 and loops at the end as the toolbar's AddPosImg and AddLoopImg do.
        private void Menu_AddMotion_Click(object sender, RoutedEventArgs e)
        {
            ActionRectangle NewRect = Create_Rect();
            this.WorkSpace.Children.Insert(0, NewRect);
            Point P = Mouse.GetPosition(this.WorkSpace);
            InkCanvas.SetLeft(NewRect, P.X - 48);
            InkCanvas.SetTop(NewRect, P.Y - 27);
        }

        private void Menu_AddLoop_Click(object sender, RoutedEventArgs e)
        {
            LoopItemVerLabView NewLoop = Create_Loop();
            this.WorkSpace.Children.Add(NewLoop);
            Point P = Mouse.GetPosition(this.WorkSpace);
            InkCanvas.SetLeft(NewLoop, P.X - 48);
            InkCanvas.SetTop(NewLoop, P.Y - 27);
        }

        private void Menu_AddSpecialPos_Click(object sender, RoutedEventArgs e)
        {
            ActionRectangle NewRect = Creat_Special_Rec();
            this.WorkSpace.Children.Insert(0, NewRect);
            Point P = Mouse.GetPosition(this.WorkSpace);
            InkCanvas.SetLeft(NewRect, P.X - 48);
            InkCanvas.SetTop(NewRect, P.Y - 27);
        }

        /// <summary>
        /// Pastes what the last copy marked: CopyType 1 the block in Copy_Target, 2 the loop in
        /// Copy_Target, 3 every element of the multi-selection as it stands now. The copies are not
        /// connected; a group keeps its layout, its top-left element placed as a single one.
        /// </summary>
        private void Menu_Prase_Click(object sender, RoutedEventArgs e)
        {
            Point P = Mouse.GetPosition(this.WorkSpace);
            if (this.CopyType == 1 || this.CopyType == 2)
            {
                UIElement NewItem = Paste_Item(this.Copy_Target as UIElement);
                InkCanvas.SetLeft(NewItem, P.X - 48);
                InkCanvas.SetTop(NewItem, P.Y - 27);
            }
            else if (this.CopyType == 3 && this.Multi_Chose_Collection.Count != 0)
            {
                double Min_Left = double.MaxValue;
                double Min_Top = double.MaxValue;
                foreach (UIElement item in this.Multi_Chose_Collection)
                {
                    Min_Left = System.Math.Min(Min_Left, InkCanvas.GetLeft(item));
                    Min_Top = System.Math.Min(Min_Top, InkCanvas.GetTop(item));
                }
                foreach (UIElement item in this.Multi_Chose_Collection)
                {
                    UIElement NewItem = Paste_Item(item);
                    InkCanvas.SetLeft(NewItem, P.X - 48 + InkCanvas.GetLeft(item) - Min_Left);
                    InkCanvas.SetTop(NewItem, P.Y - 27 + InkCanvas.GetTop(item) - Min_Top);
                }
            }
        }

        /// <summary>
        /// Puts a copy of a block or a loop on the workspace: a new block from Create_Rect or
        /// Creat_Special_Rec with the source's settings, or a new loop from Create_Loop with its
        /// count and a copy of every block inside it.
        /// </summary>
        private UIElement Paste_Item(UIElement Source)
        {
            ActionRectangle Source_AR = Source as ActionRectangle;
            if (Source_AR != null)
            {
                ActionRectangle NewRect = Source_AR.Is_Special_Item ? Creat_Special_Rec() : Create_Rect();
                if (Source_AR._Is_Seted)
                {
                    NewRect.Item_Delay = Source_AR.Item_Delay;
                    NewRect.Item_Speed = Source_AR.Item_Speed;
                    NewRect.Item_Music_State = Source_AR.Item_Music_State;
                    NewRect.Item_Music_Number = Source_AR.Item_Music_Number;
                    Source_AR.Position.CopyTo(NewRect.Position, 0);
                    NewRect._Is_Seted = true;
                }
                this.WorkSpace.Children.Insert(0, NewRect);
                return NewRect;
            }
            LoopItemVerLabView Source_Loop = Source as LoopItemVerLabView;
            LoopItemVerLabView NewLoop = Create_Loop();
            NewLoop.Loop_Number = Source_Loop.Loop_Number;
            NewLoop.LoopNumberTextBlock.Text = Source_Loop.Loop_Number.ToString();
            for (int i = 0; i < Source_Loop.Item_Content; i++)
            {
                // Laid out as the loaders lay out a loop: block i at 10 + i·64, labelled i + 1.
                ActionRectangle NewRec = Creat_In_Loop_Rec(Source_Loop.PosesinLoop[i]);
                NewRec.Item_Number = i;
                NewRec.Text_Content.Text = (i + 1).ToString();
                NewRec.Is_In_Loop = true;
                NewLoop.ActionRectangleContainer.Children.Add(NewRec);
                NewLoop.PosesinLoop[i] = NewRec;
                InkCanvas.SetLeft(NewRec, 20);
                InkCanvas.SetTop(NewRec, 10 + i * 64);
            }
            NewLoop.Item_Content = Source_Loop.Item_Content;
            NewLoop.Loop_Seted = Source_Loop.Loop_Seted;
            NewLoop.ActionRectangleContainer.Height = Source_Loop.ActionRectangleContainer.Height;
            this.WorkSpace.Children.Add(NewLoop);
            return NewLoop;
        }
        #endregion

        #region 模块右键菜单
        //复制循环模块，和Menu_Copy_Click一样打开粘贴
        private void Loop_Copy_Click(object sender, RoutedEventArgs e)
        {
            this.Menu_Copy_Click(sender, e);
            if (!this.Is_Multi_Chosed)
            {
                this.CopyType = 2;
                this.Copy_Target = this.Current_LoopItem;
            }
        }

        //编辑动作，和双击模块一样
        private void EditMenu_Pos_Click(object sender, RoutedEventArgs e)
        {
            if (!this.Is_Multi_Chosed)
            {
                this.NewRect_MouseDoubleClick(this.Current_PosItem, null);
            }
        }

        /// <summary>
        /// Makes the block the start of the program shown, as the loaders mark theirs; Save and
        /// Download begin each program at its entry in Start_AR. A program has one start, so an
        /// earlier start block of this program gives its flag up.
        /// </summary>
        private void Menu_SetAsStart_Click(object sender, RoutedEventArgs e)
        {
            if (!this.Is_Multi_Chosed)
            {
                if (this.Start_AR.ContainsKey(this.Last_Button_Num))
                {
                    Remove_Start_Flag(this.Start_AR[this.Last_Button_Num]);
                }
                ActionRectangle Start_Item = this.Current_PosItem;
                Storyboard story = Start_Item.FindResource("maketostart") as Storyboard;
                story.Begin();
                Start_Item.Is_Start_Item = true;
                Start_Item._Is_Loop_End = true;
                Start_Item.Item_Belonged = this.Last_Button_Num;
                this.Start_AR[this.Last_Button_Num] = Start_Item;
                // The menu's first entry now takes the flag off again, as on a loaded start block.
                MenuItem Menu_Start = Start_Item.ContextMenu.Items[0] as MenuItem;
                Menu_Start.Header = "取消开始设定";
                Menu_Start.Click -= this.Menu_SetAsStart_Click;
                Menu_Start.Click += this.Remove_Start_Flag_Click;
            }
        }

        private void Remove_Start_Flag_Click(object sender, RoutedEventArgs e)
        {
            if (!this.Is_Multi_Chosed)
            {
                Remove_Start_Flag(this.Current_PosItem);
            }
        }

        /// <summary>
        /// Turns a start block back into a plain block: out of Start_AR, the start look stopped, and
        /// the first menu entry back to "设为开始".
        /// </summary>
        private void Remove_Start_Flag(ActionRectangle Start_Item)
        {
            this.Start_AR.Remove(Start_Item.Item_Belonged);
            Storyboard story = Start_Item.FindResource("maketostart") as Storyboard;
            story.Stop();
            Start_Item.Is_Start_Item = false;
            Start_Item._Is_Loop_End = false;
            Start_Item.Item_Belonged = -1;
            MenuItem Menu_Start = Start_Item.ContextMenu.Items[0] as MenuItem;
            Menu_Start.Header = "设为开始";
            Menu_Start.Click -= this.Remove_Start_Flag_Click;
            Menu_Start.Click += this.Menu_SetAsStart_Click;
        }

        /// <summary>
        /// The block's version of Menu_LoopConnectorClear_Click: both links of Current_PosItem are
        /// undone on both ends. The multi-selection is cleared by that handler, which takes blocks
        /// and loops alike.
        /// </summary>
        private void Clear_Connector_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)
            {
                //先判断是否是模块连接到模块
                if (Current_PosItem.Item_Connected)
                {
                    Connector ITC_Tmp = Current_PosItem._connect_to;
                    this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                    if (ITC_Tmp.ConnectionType == ConnectorType.AB)
                    {
                        ActionRectangle AR_Tmp = ITC_Tmp.Child as ActionRectangle;
                        AR_Tmp._connect_from = new Connector();
                        AR_Tmp.Item_be_Connected = false;
                    }
                    if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Normal)
                    {
                        LoopItemVerLabView LI_Tmp = ITC_Tmp.Child as LoopItemVerLabView;
                        LI_Tmp._connect_from = new Connector();
                        LI_Tmp.Item_Be_Connected = false;
                    }
                    Current_PosItem._connect_to = new Connector();
                    Current_PosItem.Item_Connected = false;
                }

                //然后判断是否是模块被连接到
                if (Current_PosItem.Item_be_Connected)
                {
                    Connector ITC_Tmp = Current_PosItem._connect_from;
                    this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                    if (ITC_Tmp.ConnectionType == ConnectorType.AB)
                    {
                        ActionRectangle AR_Tmp = ITC_Tmp.Parent as ActionRectangle;
                        AR_Tmp._connect_to = new Connector();
                        AR_Tmp.Item_Connected = false;
                    }
                    if (ITC_Tmp.ConnectionType == ConnectorType.EndNormal_AB)
                    {
                        LoopItemVerLabView Li_Tmp = ITC_Tmp.Parent as LoopItemVerLabView;
                        Li_Tmp._connect_to = new Connector();
                        Li_Tmp.Item_Connected = false;
                    }
                    Current_PosItem._connect_from = new Connector();
                    Current_PosItem.Item_be_Connected = false;
                }
            }
            else
            {
                this.Menu_LoopConnectorClear_Click(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// The block's version of LIVLV_PreviewMouseDown. A press with any button, the right one
        /// included, makes the block Current_PosItem, which the block's menu entries and the pose
        /// editor's exit act on. A press on a block of the multi-selection keeps the selection.
        /// </summary>
        private void NewRect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ActionRectangle Current = sender as ActionRectangle;
            if (Is_Multi_Chosed && Multi_Chose_Collection.Contains(Current))
            {
                return;
            }
            if (Current_LoopItem != null)
            {
                Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
            }
            if (Current_PosItem != null)
            {
                Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
            }
            Current_PosItem = Current;
            Current_PosItem.BorderRectangle.Fill = Brushes.SlateBlue;
        }
    }
}
