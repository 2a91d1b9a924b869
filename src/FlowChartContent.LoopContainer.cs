/*
 * Moves action blocks into and out of loop items on the flow-chart workspace, and removes
 * connection lines from loop items and multi-selections. During a block drag,
 * ActionRectangleContainer_MouseEnter copies the dragged free block into the loop's container and
 * sets _isdropping. The MouseLeave handler then either undoes that drop while the button is still
 * held, or, when InLoopRect_MouseLeftButtonDown has set _isdragout, turns an in-loop block back
 * into a free block and renumbers the blocks after it. These handlers share the window's drag
 * flags (_isDragging, _isdropping, _isdragout, _isDown, ItemMoveType, MoveTarget), so the handler
 * order matters. Every move keeps four things in step: each loop's Item_Content count, its
 * PosesinLoop slots, each block's Item_Number and label, and the container height.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using HidSharp;

namespace WPFPriviRel
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Removes the links of the right-clicked loop item, or of every item in the
        /// multi-selection. For each link it drops the line's stroke from the WorkSpace ink and
        /// resets both ends.
        /// </summary>
        private void Menu_LoopConnectorClear_Click(object sender, RoutedEventArgs e)
        {
            // With a single selection only Current_LoopItem is handled, so that field must already
            // point at the loop item whose menu was opened.
            if (!Is_Multi_Chosed)
            {
                //先判断是否是模块连接到模块
                if (Current_LoopItem.Item_Connected)
                {
                    // A link is undone on both ends: its stroke leaves WorkSpace.Strokes, and each
                    // side gets a fresh empty Connector with its flag cleared, so neither side
                    // still refers to the other.
                    Connector ITC_Tmp = Current_LoopItem._connect_to;
                    this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                    //然后判断连接到的是插入的动作模块
                    if (ITC_Tmp.ConnectionType == ConnectorType.EndNormal_AB)
                    {
                        // For an outgoing link, EndNormal_AB means the Child end is an
                        // ActionRectangle and OnlyEnd_Loop means it is another loop item. For any
                        // other type only the stroke is removed and both ends keep their Connector
                        // and flags.
                        ActionRectangle AR_Tmp = ITC_Tmp.Child as ActionRectangle;
                        AR_Tmp._connect_from = new Connector();
                        AR_Tmp.Item_be_Connected = false;
                        Current_LoopItem._connect_to = new Connector();
                        Current_LoopItem.Item_Connected = false;
                    }
                    if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Loop)
                    {
                        LoopItemVerLabView LI_Tmp = ITC_Tmp.Child as LoopItemVerLabView;
                        LI_Tmp._connect_from = new Connector();
                        LI_Tmp.Item_Be_Connected = false;
                        Current_LoopItem._connect_to = new Connector();
                        Current_LoopItem.Item_Connected = false;
                    }
                }

                //然后判断是否是模块被连接到
                if (Current_LoopItem.Item_Be_Connected)
                {
                    // For an incoming link the other end is the connector's Parent: OnlyEnd_Normal
                    // means a free ActionRectangle and OnlyEnd_Loop means another loop item.
                    Connector ITC_Tmp = Current_LoopItem._connect_from;
                    this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                    if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Normal)
                    {
                        ActionRectangle AR_Tmp = ITC_Tmp.Parent as ActionRectangle;
                        AR_Tmp._connect_to = new Connector();
                        AR_Tmp.Item_Connected = false;
                        Current_LoopItem._connect_from = new Connector();
                        Current_LoopItem.Item_Be_Connected = false;
                    }
                    if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Loop)
                    {
                        LoopItemVerLabView Li_Tmp = ITC_Tmp.Parent as LoopItemVerLabView;
                        Li_Tmp._connect_to = new Connector();
                        Li_Tmp.Item_Connected = false;
                        Current_LoopItem._connect_from = new Connector();
                        Current_LoopItem.Item_Be_Connected = false;
                    }
                }
            }
            else
            {
                // Each pass handles index 0 and removes it at the end, so the loop drains the
                // selection completely.
                while(this.Multi_Chose_Collection.Count != 0)
                {
                    UIElement tmp = Multi_Chose_Collection[0];
                    // A selected element that is not an ActionRectangle is treated as a
                    // LoopItemVerLabView in the else branch.
                    if (tmp is ActionRectangle)
                    {
                        ActionRectangle Itm_AR_Tmp = tmp as ActionRectangle;
                        // Clearing the fill removes the block's selection highlight.
                        Itm_AR_Tmp.BorderRectangle.Fill = Brushes.Transparent;
                        if (Itm_AR_Tmp.Item_Connected)
                        {
                            Connector ITC_Tmp = Itm_AR_Tmp._connect_to;
                            this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                            //然后判断连接到的是插入的动作模块
                            if (ITC_Tmp.ConnectionType == ConnectorType.AB)
                            {
                                // For a free block, an outgoing AB link ends at another block and
                                // OnlyEnd_Normal ends at a loop item.
                                ActionRectangle AR_Tmp = ITC_Tmp.Child as ActionRectangle;
                                AR_Tmp._connect_from = new Connector();
                                AR_Tmp.Item_be_Connected = false;
                                Itm_AR_Tmp._connect_to = new Connector();
                                Itm_AR_Tmp.Item_Connected = false;
                            }
                            if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Normal)
                            {
                                LoopItemVerLabView LI_Tmp = ITC_Tmp.Child as LoopItemVerLabView;
                                LI_Tmp._connect_from = new Connector();
                                LI_Tmp.Item_Be_Connected = false;
                                Itm_AR_Tmp._connect_to = new Connector();
                                Itm_AR_Tmp.Item_Connected = false;
                            }
                        }

                        //然后判断是否是模块被连接到
                        if (Itm_AR_Tmp.Item_be_Connected)
                        {
                            // For a free block, an incoming AB link comes from another block and
                            // EndNormal_AB comes from a loop item.
                            Connector ITC_Tmp = Itm_AR_Tmp._connect_from;
                            this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                            if (ITC_Tmp.ConnectionType == ConnectorType.AB)
                            {
                                ActionRectangle AR_Tmp = ITC_Tmp.Parent as ActionRectangle;
                                AR_Tmp._connect_to = new Connector();
                                AR_Tmp.Item_Connected = false;
                                Itm_AR_Tmp._connect_from = new Connector();
                                Itm_AR_Tmp.Item_be_Connected = false;
                            }
                            if (ITC_Tmp.ConnectionType == ConnectorType.EndNormal_AB)
                            {
                                LoopItemVerLabView Li_Tmp = ITC_Tmp.Parent as LoopItemVerLabView;
                                Li_Tmp._connect_to = new Connector();
                                Li_Tmp.Item_Connected = false;
                                Itm_AR_Tmp._connect_from = new Connector();
                                Itm_AR_Tmp.Item_be_Connected = false;
                            }
                        }

                    }
                    else
                    {
                        LoopItemVerLabView li_tmp = tmp as LoopItemVerLabView;
                        // Clearing the border brush removes the loop item's selection highlight.
                        li_tmp.LayoutRoot.BorderBrush = Brushes.Transparent;
                        if (li_tmp.Item_Connected)
                        {
                            // Loop items follow the same type rules as the single-selection branch
                            // above.
                            Connector ITC_Tmp = li_tmp._connect_to;
                            this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                            //然后判断连接到的是插入的动作模块
                            if (ITC_Tmp.ConnectionType == ConnectorType.EndNormal_AB)
                            {
                                ActionRectangle AR_Tmp = ITC_Tmp.Child as ActionRectangle;
                                AR_Tmp._connect_from = new Connector();
                                AR_Tmp.Item_be_Connected = false;
                                li_tmp._connect_to = new Connector();
                                li_tmp.Item_Connected = false;
                            }
                            if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Loop)
                            {
                                LoopItemVerLabView LI_Tmp = ITC_Tmp.Child as LoopItemVerLabView;
                                LI_Tmp._connect_from = new Connector();
                                LI_Tmp.Item_Be_Connected = false;
                                li_tmp._connect_to = new Connector();
                                li_tmp.Item_Connected = false;
                            }
                        }

                        //然后判断是否是模块被连接到
                        if (li_tmp.Item_Be_Connected)
                        {
                            Connector ITC_Tmp = li_tmp._connect_from;
                            this.WorkSpace.Strokes.Remove(ITC_Tmp.ConnectorStroke);
                            if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Normal)
                            {
                                ActionRectangle AR_Tmp = ITC_Tmp.Parent as ActionRectangle;
                                AR_Tmp._connect_to = new Connector();
                                AR_Tmp.Item_Connected = false;
                                li_tmp._connect_from = new Connector();
                                li_tmp.Item_Be_Connected = false;
                            }
                            if (ITC_Tmp.ConnectionType == ConnectorType.OnlyEnd_Loop)
                            {
                                LoopItemVerLabView Li_Tmp = ITC_Tmp.Parent as LoopItemVerLabView;
                                Li_Tmp._connect_to = new Connector();
                                Li_Tmp.Item_Connected = false;
                                li_tmp._connect_from = new Connector();
                                li_tmp.Item_Be_Connected = false;
                            }
                        }
                    }
                    // The multi-select flags are reset on every pass. Once the last element is
                    // removed, the selection is empty and multi-select is off.
                    Multi_Chose_Collection.RemoveAt(0);
                    Is_Multi_Chosed = false;
                    Is_Multi_Chosen = false;
                    // Index 6 (粘贴) of the workspace context menu is disabled here. This relies on that
                    // menu keeping its item order.
                    MenuItem mi_tmp = this.WorkSpace.ContextMenu.Items[6] as MenuItem;
                    mi_tmp.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Runs when the pointer leaves a loop item and covers three cases. It undoes a drop made
        /// moments ago while the button is still held, ends a drag when the button is up, and
        /// finishes a drag-out of an in-loop block when _isdragout is set.
        /// </summary>
        private void ActionRectangleContainer_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!_isdragout)
            {
                // MouseEnter sets _isdropping right after it moves a block into this loop. Leaving
                // again with the left button pressed takes that block back out.
                if (_isdropping && e.LeftButton == MouseButtonState.Pressed)
                {
                    LoopItemVerLabView LI_Tmp = sender as LoopItemVerLabView;
                    // The block dropped last is always the container's last child, because
                    // MouseEnter appends it with Children.Add.
                    ActionRectangle Last = LI_Tmp.ActionRectangleContainer.Children[LI_Tmp.ActionRectangleContainer.Children.Count - 1] as ActionRectangle;
                    LI_Tmp.ActionRectangleContainer.Children.Remove(Last);
                    // A fresh free block replaces the in-loop copy instead of moving it back,
                    // because in-loop blocks carry the InLoopRect_* handlers and the short menu.
                    ActionRectangle NewRect = new ActionRectangle(ItemNumber);
                    // The special marker and its label are carried over to the new block.
                    if(Last.Is_Special_Item)
                    {
                        NewRect.Is_Special_Item = true;
                        NewRect.Text_Content.Text = "特殊动作";
                    }
                    // Settings are copied only when the block was set. Position is copied element
                    // by element into the new block's own array, so that array must be at least as
                    // long.
                    if (Last._Is_Seted)
                    {
                        NewRect.Item_Delay = Last.Item_Delay;
                        NewRect.Item_Speed = Last.Item_Speed;
                        NewRect.Item_Music_State = Last.Item_Music_State;
                        NewRect.Item_Music_Number = Last.Item_Music_Number;
                        Last.Position.CopyTo(NewRect.Position, 0);
                        NewRect._Is_Seted = true;
                    }
                    //先绑定右键弹出的菜单
                    System.Windows.Controls.ContextMenu PosContext = new System.Windows.Controls.ContextMenu();
                    // Free blocks get the full menu: set as start, edit, connect, delete, clear
                    // links and copy.
                    System.Windows.Media.Effects.DropShadowEffect dse = new System.Windows.Media.Effects.DropShadowEffect();
                    PosContext.Effect = dse;
                    PosContext.Opacity = 0.8;
                    System.Windows.Controls.MenuItem SetAsStart = new System.Windows.Controls.MenuItem();
                    SetAsStart.Header = "设为开始";
                    SetAsStart.Click += Menu_SetAsStart_Click;
                    System.Windows.Controls.Separator sep1 = new System.Windows.Controls.Separator();
                    System.Windows.Controls.MenuItem PosEdit = new System.Windows.Controls.MenuItem();
                    PosEdit.Header = "编辑动作";
                    PosEdit.Click += EditMenu_Pos_Click;
                    System.Windows.Controls.Separator sep2 = new System.Windows.Controls.Separator();
                    System.Windows.Controls.MenuItem LinkItem = new System.Windows.Controls.MenuItem();
                    LinkItem.Header = "连接模块";
                    LinkItem.Click += Menu_ConnetPos_Click;
                    System.Windows.Controls.Separator sep3 = new System.Windows.Controls.Separator();
                    System.Windows.Controls.MenuItem DeleteItem = new System.Windows.Controls.MenuItem();
                    DeleteItem.Header = "删除模块";
                    DeleteItem.Click += Menu_DeletePos_Click;
                    System.Windows.Controls.MenuItem LinkItemClear = new System.Windows.Controls.MenuItem();
                    LinkItemClear.Header = "清除连接";
                    LinkItemClear.Click += Clear_Connector_Click;
                    System.Windows.Controls.MenuItem CopyItem = new System.Windows.Controls.MenuItem();
                    CopyItem.Header = "复制";
                    CopyItem.Click += Menu_Copy_Click;
                    System.Windows.Controls.Separator sep88 = new System.Windows.Controls.Separator();
                    PosContext.Items.Add(SetAsStart);
                    PosContext.Items.Add(sep1);
                    PosContext.Items.Add(PosEdit);
                    PosContext.Items.Add(sep2);
                    PosContext.Items.Add(LinkItem);
                    PosContext.Items.Add(sep3);
                    PosContext.Items.Add(DeleteItem);
                    PosContext.Items.Add(LinkItemClear);
                    PosContext.Items.Add(sep88);
                    PosContext.Items.Add(CopyItem);
                    NewRect.ContextMenu = PosContext;


                    //设定鼠标事件
                    NewRect.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                    // These are the same free-block handlers used for every block on the
                    // workspace.
                    NewRect.PreviewMouseDown += NewRect_PreviewMouseDown;
                    NewRect.MouseDoubleClick += NewRect_MouseDoubleClick;
                    NewRect.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                    NewRect.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                    NewRect.MouseEnter += NewRect_MouseEnter;
                    NewRect.MouseLeave += NewRect_MouseLeave;
                    // The new block goes at index 0 of WorkSpace.Children.
                    this.WorkSpace.Children.Insert(0, NewRect);
                    // The drag goes on with the new free block as MoveTarget and ItemMoveType 1.
                    // MouseEnter checks both, so entering a loop again drops the block again.
                    _isdropping = false;
                    _isDragging = true;
                    MoveTarget = NewRect;
                    ItemMoveType = 1;
                    LI_Tmp.Item_Content -= 1;
                    // The block taken back leaves its PosesinLoop slot empty (written only below 100).
                    if (LI_Tmp.Item_Content < 100)
                    {
                        LI_Tmp.PosesinLoop[LI_Tmp.Item_Content] = null;
                    }
                    // Shrinks the container by one slot, 64 units high, only where a drop at this
                    // slot would have grown it: the inverse of the rule in MouseEnter.
                    if (10 + LI_Tmp.Item_Content * 64 > LI_Tmp.ActionRectangleContainer.Height - 164)
                    {
                        // Example: Height 200 with two blocks. MouseEnter grew it to 264 because
                        // 10 + 2*64 = 138 > 100. Here Item_Content is back to 2 and 138 > 264 -
                        // 164 = 100, so the height returns to 200.
                        LI_Tmp.ActionRectangleContainer.Height -= 64.0;
                    }
                }
                else if (e.LeftButton == MouseButtonState.Released)
                {
                    // Leaving with the button up ends any pending drop or drag without moving a
                    // block.
                    _isdropping = false;
                    _isDragging = false;
                    MoveTarget = null;
                    ItemMoveType = 0;
                }

            }
            else
            {
                //先实现从某个循环模块子项中拖拽出来
                LoopItemVerLabView LI_Tmp = sender as LoopItemVerLabView;
                // In drag-out mode, MoveTarget is the in-loop block set by
                // InLoopRect_MouseLeftButtonDown.
                ActionRectangle AR_Tmp = MoveTarget as ActionRectangle;
                //先为后面的元素减去位移
                foreach (object tmp in LI_Tmp.ActionRectangleContainer.Children)
                {
                    // Every block after the removed one moves up 64 units and takes the
                    // PosesinLoop slot one lower. Its label becomes its old Item_Number, which is
                    // the 1-based label of its new 0-based index. Example: removing index 0 of
                    // three blocks moves index 2 to slot 1, labelled "2".
                    ActionRectangle tmp2 = tmp as ActionRectangle;
                    if (tmp2.Item_Number > AR_Tmp.Item_Number)
                    {
                        InkCanvas.SetTop(tmp2, InkCanvas.GetTop(tmp2) - 64);
                        LI_Tmp.PosesinLoop[tmp2.Item_Number - 1] = tmp2;
                        tmp2.Text_Content.Text = tmp2.Item_Number.ToString();
                        tmp2.Item_Number -= 1;
                    }
                }
                // The in-loop block leaves the container, and a new free block built from its
                // settings takes its place.
                LI_Tmp.ActionRectangleContainer.Children.Remove(AR_Tmp);
                ActionRectangle NewRect = new ActionRectangle(ItemNumber);
                if (AR_Tmp.Is_Special_Item)
                {
                    NewRect.Is_Special_Item = true;
                    NewRect.Text_Content.Text = "特殊动作";
                }
                if (AR_Tmp._Is_Seted)
                {
                    NewRect.Item_Delay = AR_Tmp.Item_Delay;
                    NewRect.Item_Speed = AR_Tmp.Item_Speed;
                    NewRect.Item_Music_State = AR_Tmp.Item_Music_State;
                    NewRect.Item_Music_Number = AR_Tmp.Item_Music_Number;
                    AR_Tmp.Position.CopyTo(NewRect.Position, 0);
                    NewRect._Is_Seted = true;
                }
                //设定右键弹出菜单
                //先绑定右键弹出的菜单
                System.Windows.Controls.ContextMenu PosContext = new System.Windows.Controls.ContextMenu();
                System.Windows.Media.Effects.DropShadowEffect dse = new System.Windows.Media.Effects.DropShadowEffect();
                PosContext.Effect = dse;
                PosContext.Opacity = 0.8;
                System.Windows.Controls.MenuItem SetAsStart = new System.Windows.Controls.MenuItem();
                SetAsStart.Header = "设为开始";
                SetAsStart.Click += Menu_SetAsStart_Click;
                System.Windows.Controls.Separator sep1 = new System.Windows.Controls.Separator();
                System.Windows.Controls.MenuItem PosEdit = new System.Windows.Controls.MenuItem();
                PosEdit.Header = "编辑动作";
                PosEdit.Click += EditMenu_Pos_Click;
                System.Windows.Controls.Separator sep2 = new System.Windows.Controls.Separator();
                System.Windows.Controls.MenuItem LinkItem = new System.Windows.Controls.MenuItem();
                LinkItem.Header = "连接模块";
                LinkItem.Click += Menu_ConnetPos_Click;
                System.Windows.Controls.Separator sep3 = new System.Windows.Controls.Separator();
                System.Windows.Controls.MenuItem DeleteItem = new System.Windows.Controls.MenuItem();
                DeleteItem.Header = "删除模块";
                DeleteItem.Click += Menu_DeletePos_Click;
                System.Windows.Controls.MenuItem LinkItemClear = new System.Windows.Controls.MenuItem();
                LinkItemClear.Header = "清除连接";
                LinkItemClear.Click += Clear_Connector_Click;
                System.Windows.Controls.MenuItem CopyItem = new System.Windows.Controls.MenuItem();
                CopyItem.Header = "复制";
                CopyItem.Click += Menu_Copy_Click;
                System.Windows.Controls.Separator sep88 = new System.Windows.Controls.Separator();
                PosContext.Items.Add(SetAsStart);
                PosContext.Items.Add(sep1);
                PosContext.Items.Add(PosEdit);
                PosContext.Items.Add(sep2);
                PosContext.Items.Add(LinkItem);
                PosContext.Items.Add(sep3);
                PosContext.Items.Add(DeleteItem);
                PosContext.Items.Add(LinkItemClear);
                PosContext.Items.Add(sep88);
                PosContext.Items.Add(CopyItem);
                NewRect.ContextMenu = PosContext;
                //设定鼠标事件
                NewRect.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
                NewRect.PreviewMouseDown += NewRect_PreviewMouseDown;
                NewRect.MouseDoubleClick += NewRect_MouseDoubleClick;
                NewRect.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
                NewRect.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
                NewRect.MouseEnter += NewRect_MouseEnter;
                NewRect.MouseLeave += NewRect_MouseLeave;
                // The free block is placed at (10,10) on the workspace. _isDown and _startPoint
                // are taken from the current pointer so the drag continues from here.
                this.WorkSpace.Children.Insert(0, NewRect);
                _isdropping = false;
                _isDragging = true;
                // Clearing _isdragout means a later MouseLeave on this loop item does not repeat
                // the drag-out.
                _isdragout = false;
                MoveTarget = NewRect;
                InkCanvas.SetLeft(NewRect, 10);
                InkCanvas.SetTop(NewRect, 10);
                _isDown = true;
                _startPoint = e.GetPosition(WorkSpace);
                ItemMoveType = 1;
                LI_Tmp.Item_Content -= 1;
                // The later blocks moved up, so the last PosesinLoop slot is empty now.
                if (LI_Tmp.Item_Content < 100)
                {
                    LI_Tmp.PosesinLoop[LI_Tmp.Item_Content] = null;
                }
                // An emptied loop is marked as not set, matching the point where MouseEnter sets
                // Loop_Seted on the first drop.
                if (LI_Tmp.Item_Content == 0)
                {
                    LI_Tmp.Loop_Seted = false;
                }
                // As above, the container shrinks only where a drop at this slot would have
                // grown it.
                if (10 + LI_Tmp.Item_Content * 64 > LI_Tmp.ActionRectangleContainer.Height - 164)
                {
                    LI_Tmp.ActionRectangleContainer.Height -= 64.0;
                }
            }
        }
        //在循环视图的子项鼠标放入前若已经选中任务模块，则此时应该使其插入到此处
        private void ActionRectangleContainer_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only a dragged free block (ItemMoveType 1, with MoveTarget as the ActionRectangle)
            // is taken into the loop.
            if (this._isDragging && this.ItemMoveType == 1)
            {
                ActionRectangle theActionRectangle = MoveTarget as ActionRectangle;
                // The start block and any block with a link in either direction are not taken in.
                // For them only Current_LoopItem below is updated.
                if (!theActionRectangle.Is_Start_Item && !theActionRectangle.Item_be_Connected && !theActionRectangle.Item_Connected)
                {
                    LoopItemVerLabView LI_Tmp = sender as LoopItemVerLabView;
                    // The dragged block's margin is reset before it is removed from WorkSpace.
                    theActionRectangle.Margin = new Thickness(0, 0, 0, 0);
                    // The loop holds a new in-loop copy, not the dragged block. Special blocks
                    // keep their marker, but their label is overwritten by the slot number below.
                    ActionRectangle NewRec = new ActionRectangle();
                    if (theActionRectangle.Is_Special_Item)
                    {
                        NewRec.Is_Special_Item = true;
                    }
                    // The delay, speed, music values and Position are copied only for blocks that
                    // were set, so an unset block stays unset inside the loop.
                    if (theActionRectangle._Is_Seted)
                    {
                        NewRec.Item_Delay = theActionRectangle.Item_Delay;
                        NewRec.Item_Speed = theActionRectangle.Item_Speed;
                        NewRec.Item_Music_State = theActionRectangle.Item_Music_State;
                        NewRec.Item_Music_Number = theActionRectangle.Item_Music_Number;
                        theActionRectangle.Position.CopyTo(NewRec.Position, 0);
                        NewRec._Is_Seted = true;
                    }
                    // In-loop blocks use the InLoopRect_* handlers and a shorter menu with only
                    // edit and delete.
                    NewRec.MouseDoubleClick += InLoopRect_MouseDoubleClick;
                    NewRec.PreviewMouseDown += NewRect_PreviewMouseDown;
                    NewRec.MouseLeftButtonUp += InLoopRect_MouseLeftButtonUp;
                    NewRec.MouseLeftButtonDown += InLoopRect_MouseLeftButtonDown;
                    //设定右键弹出菜单
                    System.Windows.Controls.ContextMenu PosContext = new System.Windows.Controls.ContextMenu();
                    System.Windows.Media.Effects.DropShadowEffect dse = new System.Windows.Media.Effects.DropShadowEffect();
                    PosContext.Effect = dse;
                    PosContext.Opacity = 0.8;
                    System.Windows.Controls.MenuItem PosEdit = new System.Windows.Controls.MenuItem();
                    PosEdit.Header = "编辑动作";
                    PosEdit.Click += EditMenu_Pos_Click;
                    System.Windows.Controls.Separator sep1 = new System.Windows.Controls.Separator();
                    System.Windows.Controls.MenuItem DeleteItem = new System.Windows.Controls.MenuItem();
                    DeleteItem.Header = "删除模块";
                    DeleteItem.Click += EditMenu_inLoopPos_Delete_Cliced;
                    PosContext.Items.Add(PosEdit);
                    PosContext.Items.Add(sep1);
                    PosContext.Items.Add(DeleteItem);
                    NewRec.ContextMenu = PosContext;
                    // The new block's Item_Number is its 0-based slot, equal to Item_Content
                    // before the increment. Its label is slot + 1 and its top is 10 + slot*64.
                    // Example: with two blocks already inside, the third gets Item_Number 2, label
                    // "3" and top 138.
                    NewRec.Item_Number = LI_Tmp.Item_Content;
                    if (10 + LI_Tmp.Item_Content * 64 > LI_Tmp.ActionRectangleContainer.Height - 100)
                    {
                        // The container grows by one 64-unit row when the new slot's top exceeds
                        // Height - 100. Example: Height 200 and two blocks: 138 > 100, so the
                        // height becomes 264.
                        LI_Tmp.ActionRectangleContainer.Height += 64;
                    }
                    NewRec.Text_Content.Text = (LI_Tmp.Item_Content + 1).ToString();
                    // The dragged block leaves WorkSpace, but MoveTarget and _isDragging still
                    // refer to it.
                    WorkSpace.Children.Remove(theActionRectangle);
                    LI_Tmp.ActionRectangleContainer.Children.Add(NewRec);
                    // PosesinLoop is written only for the first 100 slots. A block beyond that
                    // sits in the container but has no slot.
                    if (LI_Tmp.Item_Content < 100)
                    {
                        LI_Tmp.PosesinLoop[LI_Tmp.Item_Content] = NewRec;
                    }
                    InkCanvas.SetLeft(NewRec, 20);
                    InkCanvas.SetTop(NewRec,10 + LI_Tmp.Item_Content * 64);
                    LI_Tmp.Item_Content += 1;
                    // _isdropping lets MouseLeave undo this drop while the button is still down,
                    // and InLoopRect_MouseLeftButtonUp clears it on release.
                    _isdropping = true;
                    if (!LI_Tmp.Loop_Seted)
                    {
                        LI_Tmp.Loop_Seted = true;
                    }
                }
                // Current_LoopItem is updated on every enter during a block drag, even when the
                // block was refused.
                Current_LoopItem = sender as LoopItemVerLabView;
            }
        }
        //空白的任务模块双击则进入编辑界面的过程
        private void InLoopRect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking clears the drag state. _isDoubleClick makes the next
            // InLoopRect_MouseLeftButtonDown skip starting a drag-out.
            _isdragout = false;
            _isDragging = false;
            _isDoubleClick = true;
            MoveTarget = null;
            ItemMoveType = 0;
            ActionRectangle AR_Tmp = sender as ActionRectangle;
            // Current_PosItem now names this block, and the in-loop delete handler below reads it.
            this.Current_PosItem = AR_Tmp;
            // Normal blocks open the PEC editor, and special blocks open InstructPosWindow
            // instead.
            if (!AR_Tmp.Is_Special_Item)
            {
                if (AR_Tmp._Is_Seted)
                {
                    // Is_Connected selects the PEC.open overload that also takes iStream and the
                    // block's _Is_Seted flag.
                    if (Is_Connected)
                    {
                        // Each of the 24 values sent to the editor is the block's stored Position
                        // plus Proof_Positions, so Position must hold at least 24 entries.
                        double[] Subsequent_Pos = new double[24];
                        
                        for (int i = 0; i < 24; i++)
                        {
                             Subsequent_Pos[i] = AR_Tmp.Position[i] + this.Proof_Positions[i];
                        }
                        // The editor opens and Coverboard is shown only when Mode_Code is 1. In
                        // any other mode, double-clicking a normal block changes nothing but the
                        // flags.
                        if (this.Mode_Code == 1)
                        {
                            this.PEC.open(this.iStream, Subsequent_Pos, AR_Tmp._Is_Seted, Proof_Positions, AR_Tmp.Item_Speed,
                                                AR_Tmp.Item_Delay, AR_Tmp.Item_Music_State, AR_Tmp.Item_Music_Number);
                            Coverboard.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    else
                    {
                        double[] Subsequent_Pos = new double[24];

                        for (int i = 0; i < 24; i++)
                        {
                            Subsequent_Pos[i] = AR_Tmp.Position[i] + this.Proof_Positions[i];
                        }
                        if (this.Mode_Code == 1)
                        {
                            this.PEC.open(Subsequent_Pos, Proof_Positions, AR_Tmp.Item_Speed, 
                                                 AR_Tmp.Item_Delay, AR_Tmp.Item_Music_State,AR_Tmp.Item_Music_Number);
                            Coverboard.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
                else
                {
                    // An unset block starts from Proof_Positions plus Current_Positions, with
                    // fixed default speed, delay and music values.
                    if (Is_Connected)
                    {
                        double[] Subsequent_Pos = new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            Subsequent_Pos[i] = this.Proof_Positions[i] + this.Current_Positions[i];
                        }
                        if (this.Mode_Code == 1)
                        {
                            this.PEC.open(this.iStream, Subsequent_Pos, AR_Tmp._Is_Seted, Proof_Positions, 30, 0, 3, 63504);
                            Coverboard.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    else
                    {
                        double[] Subsequent_Pos = new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            Subsequent_Pos[i] = this.Proof_Positions[i] + this.Current_Positions[i];
                        }
                        if (this.Mode_Code == 1)
                        {
                            this.PEC.open(Subsequent_Pos, Proof_Positions, 30, 0, 3, 63504);
                            Coverboard.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
            else
            {
                if (AR_Tmp._Is_Seted)
                {
                    // For special blocks, Item_Speed holds the instruction number plus 200, so the
                    // dialog receives it minus 200. Example: Instruct_Pos_Number 5 is stored as
                    // 205 and is shown as 5 the next time.
                    InstructPosWindow IPW = new InstructPosWindow(AR_Tmp.Item_Speed - 200, this.Mode_Code, AR_Tmp.Item_Music_Number, AR_Tmp.Item_Music_State, AR_Tmp.Item_Delay);
                    IPW.ShowDialog();
                    // The block's values change only when the dialog was not cancelled.
                    if (!IPW.Is_Canceled)
                    {
                        AR_Tmp.Item_Speed = IPW.Instruct_Pos_Number + 200;
                        AR_Tmp.Item_Music_Number = IPW.Music_Bit;
                        AR_Tmp.Item_Music_State = IPW.Music_State;
                        AR_Tmp.Item_Delay =IPW.Delay;
                    }
                    
                }
                else
                {
                    InstructPosWindow IPW = new InstructPosWindow(this.Mode_Code);
                    IPW.ShowDialog();
                    if (!IPW.Is_Canceled)
                    {
                        AR_Tmp.Item_Speed = IPW.Instruct_Pos_Number + 200;
                        AR_Tmp.Item_Music_Number = IPW.Music_Bit;
                        AR_Tmp.Item_Music_State = IPW.Music_State;
                        AR_Tmp.Item_Delay = IPW.Delay;
                        // An unset special block counts as set only after the dialog is confirmed.
                        AR_Tmp._Is_Seted = true;
                    }
                }
            }
            
           
            // _isDown is cleared after either editor path.
            _isDown = false;        
        }

        /// <summary>
        /// Pressing an in-loop block starts a drag-out, unless the press belongs to a double-click.
        /// The block is removed later, in MouseLeave, when the pointer leaves the loop item.
        /// </summary>
        private void InLoopRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!_isDoubleClick)
            {
                // MoveTarget is the in-loop block itself, which the drag-out branch of MouseLeave
                // removes and replaces.
                MoveTarget = sender;
                _isdragout = true;
                ItemMoveType = 1;
            }
            else
            {
                // The double-click flag is used up on this press, so the next ordinary press
                // starts a drag-out again.
                _isDoubleClick = false;
            }
            // Marking the event handled stops it from bubbling, so ancestor handlers on the loop
            // item and the workspace do not also react to the press.
            e.Handled = true;
        }

        /// <summary>
        /// Releasing the button over an in-loop block ends a pending drop or drag-out. The block
        /// stays where it is.
        /// </summary>
        private void InLoopRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isdropping)
            {
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
            if (_isdragout)
            {
                _isdragout = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
        }

        /// <summary>
        /// Deletes Current_PosItem from Current_LoopItem, so both fields must already name the
        /// block whose menu was used and its loop.
        /// </summary>
        private void EditMenu_inLoopPos_Delete_Cliced(object sender, RoutedEventArgs e)
        {
            // The blocks after the deleted one each move up one slot. Example: deleting index 0 of
            // three moves indexes 1 and 2 to tops 10 and 74, labelled "1" and "2".
            foreach (ActionRectangle tmp in Current_LoopItem.ActionRectangleContainer.Children)
            {
                if (tmp.Item_Number > Current_PosItem.Item_Number)
                {
                    // The new top comes straight from the new index, not from the old top minus
                    // 64.
                    InkCanvas.SetTop(tmp, 10 + (tmp.Item_Number - 1) * 64);
                    // PosesinLoop, which Save and Download read, moves up with it.
                    Current_LoopItem.PosesinLoop[tmp.Item_Number - 1] = tmp;
                    tmp.Text_Content.Text = tmp.Item_Number.ToString();
                    tmp.Item_Number -= 1;
                }
            }
            Current_LoopItem.ActionRectangleContainer.Children.Remove(Current_PosItem);
            Current_LoopItem.Item_Content--;
            // The later blocks moved up, so the last PosesinLoop slot is empty now.
            if (Current_LoopItem.Item_Content < 100)
            {
                Current_LoopItem.PosesinLoop[Current_LoopItem.Item_Content] = null;
            }
            // An emptied loop is marked as not set, as in the drag-out path.
            if (Current_LoopItem.Item_Content == 0)
            {
                Current_LoopItem.Loop_Seted = false;
            }
            // The height is reset to exactly 10 + Item_Content*64, unlike the 64-unit steps used
            // on enter and leave. Example: two blocks left gives 138.
            Current_LoopItem.ActionRectangleContainer.Height = 10 + Current_LoopItem.Item_Content * 64;
        }
        
    }
}
