/*
 * Handles mouse and menu input for loop items in the flow chart's drawing surface: selecting and
 * highlighting them, starting a drag or a connection from them, deleting them, and editing their
 * loop count. The handlers share window state with the rest of the partial class: the current
 * selection, the multi-selection collection and its flags, the press, drag and connect flags, and
 * the start point. One mouse handler decides which item carries the SlateBlue highlight, and the
 * other records what a later move should do. Deletion detaches each removed item from its
 * neighbours and erases the connector strokes before removing the item from the canvas.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;


namespace WPFPriviRel
{
    /// <summary>
    /// Interaction logic for FlowChartContent.xaml
    /// </summary>
    public partial class FlowChartContent : System.Windows.Window
    {
        /// <summary>
        /// Moves the highlight to the clicked loop item unless it already belongs to an active
        /// multi-selection, so a click inside a selected group keeps the group and its highlights
        /// intact.
        /// </summary>
        private void LIVLV_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // In single-selection mode, every click makes the sender the current loop item, even
            // if the same item was already current.
            if (!Is_Multi_Chosed)
            {
                if (Current_LoopItem != null)
                {
                    this.Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
                }
                // The previous item's border is cleared before this reassignment, so at most one
                // loop item shows the SlateBlue border in single-selection mode.
                Current_LoopItem = sender as LoopItemVerLabView;

                #region 初始化状态
                // Cancels any pending drop left over from an earlier drag, resetting the move mode
                // to 0 and the move target to null, so the new selection does not inherit it.
                if (_isdropping)
                {
                    _isdropping = false;//清除拖动的候补位置所带来的视觉效果
                    _isDragging = false;
                    MoveTarget = null;
                    ItemMoveType = 0;
                }
                // The current action rectangle loses its fill highlight too, so a loop item and an
                // action rectangle are never highlighted at once.
                if (Current_PosItem != null)
                {
                    Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
                }
                #endregion
                Current_LoopItem.LayoutRoot.BorderBrush = Brushes.SlateBlue;
            }
            else
            {
                // Membership is tested by reference against the loop items in the multi-selection,
                // and other element types in the collection are skipped.
                LoopItemVerLabView Current = sender as LoopItemVerLabView;
                bool In_Multi_Collection = false;
                foreach (UIElement TItem in Multi_Chose_Collection)
                {
                    LoopItemVerLabView VLV_Item = TItem as LoopItemVerLabView;
                    if (VLV_Item != null)
                    {
                        if (VLV_Item == Current)
                        {
                            In_Multi_Collection = true;
                        }
                    }
                }
                // Clicking an item outside the group behaves exactly like a single-selection
                // click. The group's own highlights are not touched here.
                if (!In_Multi_Collection)//如果在多选列表中没有选择当前元素
                {
                    if (Current_LoopItem != null)
                    {
                        this.Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
                    }
                    Current_LoopItem = sender as LoopItemVerLabView;

                    #region 初始化状态
                    if (_isdropping)
                    {
                        _isdropping = false;//清除拖动的候补位置所带来的视觉效果
                        _isDragging = false;
                        MoveTarget = null;
                        ItemMoveType = 0;
                    }
                    if (Current_PosItem != null)
                    {
                        Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
                    }
                    #endregion
                    Current_LoopItem.LayoutRoot.BorderBrush = Brushes.SlateBlue;
                }
            }
        }

        /// <summary>
        /// Sets up what the next mouse movement means: a single-item move (ItemMoveType 2), a
        /// whole-group move (ItemMoveType 3), or the start of a new connection when connect mode is
        /// on. It then drops the multi-selection unless a group move began, and marks the event
        /// handled.
        /// </summary>
        private void LIVLV_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When connect mode is off, the click starts a move. Otherwise it only picks the
            // source of a new connector.
            if (!_toConnetct)
            {
                if (!Is_Multi_Chosed)
                {
                    LoopItemVerLabView Loop_Item = sender as LoopItemVerLabView;
                    // For a single-item move, the sender becomes MoveTarget. The press position on
                    // WorkSpace is stored as the reference point that drag offsets are measured
                    // from.
                    MoveTarget = sender;
                    _isDown = true;
                    ItemMoveType = 2;
                    _startPoint = e.GetPosition(WorkSpace);
                    // The item's incoming and outgoing connectors are cached on the window only
                    // when the matching flag is set. When a flag is not set, the cached field
                    // keeps whatever value it already had.
                    if (Loop_Item.Item_Be_Connected)
                    {
                        this._Item_Connected_From = Loop_Item._connect_from;
                    }
                    if (Loop_Item.Item_Connected)
                    {
                        this._Item_Connected_To = Loop_Item._connect_to;
                    }
                }//不是多选状态
                else//是多选状态
                {
                    // Same reference-equality membership test as in the preview handler, limited
                    // to loop items in the multi-selection.
                    LoopItemVerLabView Current = sender as LoopItemVerLabView;
                    bool In_Multi_Collection = false;
                    foreach (UIElement TItem in Multi_Chose_Collection)
                    {
                        UIElement TItem2 = TItem as UIElement;
                        LoopItemVerLabView VLV_Item = TItem2 as LoopItemVerLabView;
                        if (VLV_Item != null)
                        {
                            if (TItem2 == Current)
                            {
                                In_Multi_Collection = true;
                            }
                        }
                    }
                    // Pressing on a member of the group starts a group move. MoveTarget is not
                    // set, because the whole collection moves.
                    if (In_Multi_Collection)//点击选定的元素，开始移动整个多选块
                    {
                        _isDown = true;
                        _startPoint = e.GetPosition(WorkSpace);
                        ItemMoveType = 3;
                    }
                    else//没有点击已选定的元素，开始移动该元素
                    {
                        // Pressing on an item outside the group falls back to a single-item move,
                        // with the same setup as the non-multi-selection branch.
                        LoopItemVerLabView Loop_Item = sender as LoopItemVerLabView;
                        MoveTarget = sender;
                        _isDown = true;
                        ItemMoveType = 2;
                        _startPoint = e.GetPosition(WorkSpace);
                        if (Loop_Item.Item_Be_Connected)
                        {
                            this._Item_Connected_From = Loop_Item._connect_from;
                        }
                        if (Loop_Item.Item_Connected)
                        {
                            this._Item_Connected_To = Loop_Item._connect_to;
                        }
                    }
                }
            }
            // Connect mode is evaluated separately from the move branch above, so this runs only
            // when connect mode was already on at the start of the handler.
            if (_toConnetct)
            {
                ConnectTarget = sender;
                LoopItemVerLabView Loop_Item = ConnectTarget as LoopItemVerLabView;
                // An item can have only one outgoing connector. Clicking a source that already has
                // one leaves connect mode and returns early, which also skips the multi-selection
                // reset and leaves e.Handled unset.
                if (Loop_Item.Item_Connected)//不能连接已经连接了的元素
                {
                    this._toConnetct = false;
                    return;
                }
                else
                {
                    // The line starts at a point offset 120 right and 100 down from the item's
                    // canvas top-left. For example, Left 50 and Top 30 give (170, 130). StartPoint
                    // and Line_Start both receive this point, and ConnectType 2 marks the source
                    // as a loop item.
                    Point MPoint = new Point(InkCanvas.GetLeft(Loop_Item) + 120, InkCanvas.GetTop(Loop_Item) + 100);
                    StartPoint.X = MPoint.X;
                    StartPoint.Y = MPoint.Y;
                    Line_Start = new System.Windows.Input.StylusPoint(MPoint.X, MPoint.Y);
                    Is_Connecting = true;
                    ConnectType = 2;
                }
            }

            // ItemMoveType 3 is the only case that keeps the multi-selection. Any other click
            // clears every member's highlight and leaves multi-select mode, while the clicked item
            // keeps its border.
            if (Is_Multi_Chosed && ItemMoveType != 3)//如果当前是多选状态，点击的不是多项集合，则重置。
            {
                // Action rectangles are un-highlighted through their fill, and loop items through
                // their border, skipping the sender. Each collection member is assumed to be one
                // of these two types.
                foreach (UIElement TItem in Multi_Chose_Collection)
                {
                    UIElement TItem2 = TItem as UIElement;
                    LoopItemVerLabView Current = sender as LoopItemVerLabView;
                    ActionRectangle TAR = TItem2 as ActionRectangle;
                    if (TAR != null)
                    {
                        TAR.BorderRectangle.Fill = Brushes.Transparent;
                    }
                    else
                    {
                        LoopItemVerLabView VLV_Item = TItem2 as LoopItemVerLabView;
                        if (VLV_Item != Current)
                        {
                            VLV_Item.LayoutRoot.BorderBrush = Brushes.Transparent;
                        }

                    }
                }
                // Resets the rubber-band start point and both multi-selection flags. The
                // collection itself is not cleared here.
                Multi_Choose_Start_Point = new Point(0, 0);//初始化多选起始点
                Is_Multi_Chosen = false;
                Is_Multi_Chosed = false;
            }
            // Marking the event handled keeps it from bubbling further up the element tree.
            e.Handled = true;
        }

        /// <summary>
        /// Deletes either the current loop item or every element in the multi-selection. For each
        /// removed element, its neighbours' link state is reset, and the connector strokes are
        /// erased from WorkSpace's stroke collection, so no line is left pointing at a removed
        /// element.
        /// </summary>
        private void Menu_LoopDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)//若不是多选，则只提供删除当前元素的功能；
            {
                // Single deletion needs Current_LoopItem to be set. The upstream neighbour is
                // found through the incoming connector's Parent, and its concrete type is chosen
                // by ConnectionType.
                if (Current_LoopItem.Item_Be_Connected)//如果被连接
                {
                    Connector Connector_From = Current_LoopItem._connect_from;
                    if (Connector_From.ConnectionType == ConnectorType.OnlyEnd_Loop)//两者之间是顺序流的方式连接
                    {
                        LoopItemVerLabView connector_from = Connector_From.Parent as LoopItemVerLabView;
                        // A link is broken by giving the neighbour a fresh empty Connector and
                        // clearing its flag, rather than by nulling the field.
                        connector_from._connect_to = new Connector();
                        connector_from.Item_Connected = false;
                    }
                    if (Connector_From.ConnectionType == ConnectorType.OnlyEnd_Normal)//两者之间是循环流的方式连接
                    {
                        ActionRectangle connector_from = Connector_From.Parent as ActionRectangle;
                        connector_from._connect_to = new Connector();
                        connector_from.Item_Connected = false;
                        // If the upstream action rectangle is a start item, it is recorded again
                        // in Start_AR under its Item_Belonged key once it loses its outgoing link.
                        if (connector_from.Is_Start_Item)
                        {
                            Start_AR[connector_from.Item_Belonged] = connector_from;
                        }
                    }
                    // The stroke is removed whatever the connection type, so a connector whose
                    // type matches neither branch still disappears visually while its neighbour
                    // keeps its flags.
                    WorkSpace.Strokes.Remove(Connector_From.ConnectorStroke);
                }
                // Downstream links are handled through the outgoing connector's Child:
                // OnlyEnd_Loop leads to a loop item, and EndNormal_AB to an action rectangle.
                if (Current_LoopItem.Item_Connected)//如果连接着
                {
                    Connector Connector_To = Current_LoopItem._connect_to;
                    if (Connector_To.ConnectionType == ConnectorType.OnlyEnd_Loop)//两者之间是顺序流的方式连接
                    {
                        LoopItemVerLabView connector_to = Connector_To.Child as LoopItemVerLabView;
                        connector_to._connect_from = new Connector();
                        connector_to.Item_Be_Connected = false;
                    }
                    if (Connector_To.ConnectionType == ConnectorType.EndNormal_AB)//两者之间是循环流的方式连接
                    {
                        ActionRectangle connector_to = Connector_To.Child as ActionRectangle;
                        connector_to._connect_from = new Connector();
                        connector_to.Item_be_Connected = false;
                    }
                    WorkSpace.Strokes.Remove(Connector_To.ConnectorStroke);
                }
                // The item is removed from the canvas last, after all of its connectors are
                // detached, and the current selection is then cleared.
                WorkSpace.Children.Remove(Current_LoopItem);
                this.Current_LoopItem = null;
            }
            else//如果是多选状态，则提供删除多选集合的所有元素
            {
                // Each pass processes element 0 and then removes it with RemoveAt(0), so the
                // collection shrinks by one per pass until it is empty. This avoids changing the
                // collection while a foreach is enumerating it.
                while (Multi_Chose_Collection.Count != 0)
                {
                    // Action rectangles and loop items use different connector type pairs. Action
                    // rectangles check EndNormal_AB, AB and OnlyEnd_Normal, while loop items check
                    // OnlyEnd_Loop, OnlyEnd_Normal and EndNormal_AB.
                    UIElement temp = Multi_Chose_Collection[0] as UIElement;
                    ActionRectangle AR_temp = temp as ActionRectangle;
                    if (AR_temp != null)
                    {
                        if (AR_temp.Item_be_Connected)//如果和其他元素连接
                        {
                            Connector Connector_From = AR_temp._connect_from;
                            if (Connector_From.ConnectionType == ConnectorType.EndNormal_AB)//两者之间是顺序流的方式连接
                            {
                                LoopItemVerLabView connector_from = Connector_From.Parent as LoopItemVerLabView;
                                connector_from._connect_to = new Connector();
                                connector_from.Item_Connected = false;
                            }
                            if (Connector_From.ConnectionType == ConnectorType.AB)//两者之间是循环流的方式连接
                            {
                                ActionRectangle connector_from = Connector_From.Parent as ActionRectangle;
                                connector_from._connect_to = new Connector();
                                connector_from.Item_Connected = false;
                                if (connector_from.Is_Start_Item)
                                {
                                    Start_AR[connector_from.Item_Belonged] = connector_from;
                                }
                            }
                            WorkSpace.Strokes.Remove(Connector_From.ConnectorStroke);
                           
                        }
                        if (AR_temp.Item_Connected)
                        {
                            Connector Connector_To = AR_temp._connect_to;
                            if (Connector_To.ConnectionType == ConnectorType.OnlyEnd_Normal)//两者之间是顺序流的方式连接
                            {
                                LoopItemVerLabView connector_to = Connector_To.Child as LoopItemVerLabView;
                                connector_to._connect_from = new Connector();
                                connector_to.Item_Be_Connected = false;
                            }
                            if (Connector_To.ConnectionType == ConnectorType.AB)//两者之间是循环流的方式连接
                            {
                                ActionRectangle connector_to = Connector_To.Child as ActionRectangle;
                                connector_to._connect_from = new Connector();
                                connector_to.Item_be_Connected = false;
                            }
                            WorkSpace.Strokes.Remove(Connector_To.ConnectorStroke);
                        }
                        // An action rectangle that ends loops holds one loop connector per loop
                        // item pointing to it. Each of those loop items gets an empty loop
                        // connector and has Loop_Seted cleared, and each loop stroke is erased.
                        if (AR_temp._Is_Loop_End)//如果含有循环的标记
                        {
                            System.Collections.ObjectModel.Collection<Connector> O_C = AR_temp._Loop_Connector;
                            foreach(Connector TC in O_C)
                            {
                                LoopItemVerLabView VLV_Item = TC.Parent as LoopItemVerLabView;
                                VLV_Item._Loop_Connector = new Connector();
                                VLV_Item.Loop_Seted = false;
                                WorkSpace.Strokes.Remove(TC.ConnectorStroke);
                            }
                        }
                        // A deleted start item is removed from Start_AR by its Item_Belonged key,
                        // so the map no longer lists it.
                        if (AR_temp.Is_Start_Item)
                        {
                            Start_AR.Remove(AR_temp.Item_Belonged);//更新字典信息
                        }
                        WorkSpace.Children.Remove(AR_temp);
                    }
                    else
                    {
                        // Any element that is not an action rectangle is handled as a loop item,
                        // following the same steps as single deletion.
                        LoopItemVerLabView EX_temp_2 = temp as LoopItemVerLabView;
                        if (EX_temp_2.Item_Be_Connected)//如果和其他元素连接
                        {
                            Connector Connector_From = EX_temp_2._connect_from;
                            if (Connector_From.ConnectionType == ConnectorType.OnlyEnd_Loop)//两者之间是顺序流的方式连接
                            {
                                LoopItemVerLabView connector_from = Connector_From.Parent as LoopItemVerLabView;
                                connector_from._connect_to = new Connector();
                                connector_from.Item_Connected = false;
                            }
                            if (Connector_From.ConnectionType == ConnectorType.OnlyEnd_Normal)//两者之间是循环流的方式连接
                            {
                                ActionRectangle connector_from = Connector_From.Parent as ActionRectangle;
                                connector_from._connect_to = new Connector();
                                connector_from.Item_Connected = false;
                                if (connector_from.Is_Start_Item)
                                {
                                    Start_AR[connector_from.Item_Belonged] = connector_from;
                                }
                            }
                            WorkSpace.Strokes.Remove(Connector_From.ConnectorStroke);
                        }
                        if (EX_temp_2.Item_Connected)
                        {
                            Connector Connector_To = EX_temp_2._connect_to;
                            if (Connector_To.ConnectionType == ConnectorType.OnlyEnd_Loop)//两者之间是顺序流的方式连接
                            {
                                LoopItemVerLabView connector_to = Connector_To.Child as LoopItemVerLabView;
                                connector_to._connect_from = new Connector();
                                connector_to.Item_Be_Connected = false;
                            }
                            if (Connector_To.ConnectionType == ConnectorType.EndNormal_AB)//两者之间是循环流的方式连接
                            {
                                ActionRectangle connector_to = Connector_To.Child as ActionRectangle;
                                connector_to._connect_from = new Connector();
                                connector_to.Item_be_Connected = false;
                            }
                            WorkSpace.Strokes.Remove(Connector_To.ConnectorStroke);
                        }
                        WorkSpace.Children.Remove(EX_temp_2);
                    }
                    // The element is removed from the selection only after its canvas removal, so
                    // index 0 always refers to the element just processed.
                    Multi_Chose_Collection.RemoveAt(0);
                    // The flags are reset on every pass. The loop condition depends only on the
                    // collection count, so these resets do not end the loop early.
                    Is_Multi_Chosed = false;
                    Is_Multi_Chosen = false;
                    // Index 6 (粘贴) is a fixed position in WorkSpace's context menu, so reordering or
                    // adding menu items changes which item gets disabled.
                    MenuItem M_item = WorkSpace.ContextMenu.Items[6] as MenuItem;
                    M_item.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Opens a modal editor for the current loop item's loop count, and applies the result only
        /// when the dialog was not canceled. Multi-selection blocks editing.
        /// </summary>
        private void Edit_Menu_Loop_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)//只有非多选状态才可以执行
            {
                // Clears the pressed flag set by the mouse-down handler, so the press that led to
                // this menu is no longer treated as held.
                this._isDown = false;
                // The dialog starts from the current Loop_Number. ShowDialog blocks until it
                // closes, so the result fields are read only after the user finishes.
                LoopEditWindow LoopEdit_Window = new LoopEditWindow(Current_LoopItem.Loop_Number);
                ItemNumber++;
                LoopEdit_Window.ShowDialog();
                // Both the stored count and its on-screen text block are updated together, keeping
                // the label in step with Loop_Number.
                if (!LoopEdit_Window.Is_Canceled)
                {
                    this.Current_LoopItem.Loop_Number = LoopEdit_Window.Loop_Number;
                    Current_LoopItem.LoopNumberTextBlock.Text = LoopEdit_Window.Loop_Number.ToString();
                }
            }
        }
    }
}
