/*
 * Handles mouse and menu input for a flow-chart editor whose canvas is the InkCanvas WorkSpace,
 * with Upward_Workspace_Gird layered above it for rubber-band selection. Left-button events on the
 * two layers end pending connect, loop-connect and drag gestures, start a selection at the press
 * point and, on release, gather the WorkSpace children whose top-left corner falls inside the band
 * into Multi_Chose_Collection and highlight them. Menu handlers switch between connect and
 * loop-connect modes, forward to the image-button handlers or open the condition dialog. The
 * numbered page buttons swap the WorkSpace contents: the visible children and strokes are saved
 * under Last_Button_Num in Works and Works_Strokes, the target page's saved contents are put back,
 * and Last_Button_Num is then set to the new page. All handlers share the form's mode flags, so
 * the order in which they clear and set them decides which gesture the next press begins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.Generic;

namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        #region "InkCanvas主画布控制事件"
        //当用户在工作空间的上层画布松开鼠标按键时出发此事件
        private void WorkSpace_MouseLeftButtonUp_Handler(object sender, MouseButtonEventArgs e)
        {
            //如果LastStroke不为空，则说明正在进行连线操作，要清空该对象
            if (LastStroke != null)
            {
                // Releasing the button abandons an unfinished ordinary connection: the temporary
                // stroke drawn while dragging comes off the canvas and both connect flags are
                // cleared, so the next press starts fresh instead of continuing the line.
                this.WorkSpace.Strokes.Remove(LastStroke);
                LastStroke = null;
                Is_Connecting = false;
                _toConnetct = false;

            }
            // Covers a connection that had begun without a temporary stroke; when a stroke was
            // present, the block above has already cleared this flag.
            if (Is_Connecting)
            {
                Is_Connecting = false;
                _toConnetct = false;
            }
            // Loop connecting is cancelled the same way, with its temporary stroke
            // Last_Loop_Stroke taken out of WorkSpace.Strokes.
            if (_isLoopConnecting)
            {
                _isLoopConnecting = false;
                _toLoopConnect = false;
                this.WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                Last_Loop_Stroke = null;
            }
            // Ends a drop by clearing both drag flags, forgetting the element being moved and
            // resetting ItemMoveType to 0; WorkSpace_MouseLeftButtonDown refuses to start a
            // selection while _isDragging or _isdropping is still set.
            if (_isdropping)
            {
                _isdropping = false;
                _isDragging = false;
                this.MoveTarget = null;
                ItemMoveType = 0;
            }
            // Hover highlights are removed on every release; loop views are highlighted through
            // their LayoutRoot border brush, action rectangles through the fill of
            // BorderRectangle.
            if (Current_LoopItem != null)
            {
                Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
            }
            if(Current_PosItem !=null)
            {
                Current_PosItem.BorderRectangle.Fill =  Brushes.Transparent;
            }
            // A finished multi-selection is only un-highlighted here; Multi_Chose_Collection keeps
            // its items until the next band release rebuilds it.
            if (Is_Multi_Chosed)
            {
                for (int i = 0; i < this.Multi_Chose_Collection.Count;i++ )
                {
                    // Each collected element is either an ActionRectangle or is handled as a
                    // LoopItemVerLabView, matching the two kinds
                    // Upward_Workspace_Gird_MouseLeftButtonUp adds.
                    ActionRectangle Temp_Act = this.Multi_Chose_Collection[i] as ActionRectangle;
                    if (Temp_Act != null)
                    {
                        Temp_Act.BorderRectangle.Fill = Brushes.Transparent;
                    }
                    else
                    {
                        LoopItemVerLabView Temp_View = this.Multi_Chose_Collection[i] as LoopItemVerLabView;
                        Temp_View.LayoutRoot.BorderBrush = Brushes.Transparent;
                    }
                }
                // Resetting the start point to (0,0) and both selection flags returns the band to
                // its idle state.
                this.Multi_Choose_Start_Point = new Point(0, 0);
                Is_Multi_Chosen = false;
                Is_Multi_Chosed = false;
            }
            // Cleared last, so a press that never grew into a band leaves no selection pending.
            if (Is_Multi_Chosen_Start)
            {
                Is_Multi_Chosen_Start = false;
            }
        }
        //当用户在工作空间的上层画布按下鼠标左键时触发此事件
        private void WorkSpace_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A selection may start only while no map drag, connection, loop connection, element
            // drag, drag-out or drop is under way; if any of those flags is true the press belongs
            // to that gesture instead.
            if (!(Is_Dragging_Map == true || _toConnetct == true || Is_Connecting == true || _isDragging == true || _isdragout == true || _isdropping == true ||
                _isLoopConnecting == true))
            {
                Is_Multi_Chosen_Start = true;
                // The start point is taken relative to Upward_Workspace_Gird, the layer that holds
                // the band rectangle, not relative to WorkSpace.
                this.Multi_Choose_Start_Point = e.GetPosition(Upward_Workspace_Gird);
                // Starting a new band drops the old selection's highlight, but the collection is
                // rebuilt only on release, so until then it still lists the old items.
                if (Multi_Chose_Collection.Count != 0)
                {
                    for (int i = 0; i < this.Multi_Chose_Collection.Count; i++)
                    {
                        ActionRectangle Temp_Act = this.Multi_Chose_Collection[i] as ActionRectangle;
                        if (Temp_Act != null)
                        {
                            Temp_Act.BorderRectangle.Fill = Brushes.Transparent;
                        }
                        else
                        {
                            LoopItemVerLabView Temp_View = this.Multi_Chose_Collection[i] as LoopItemVerLabView;
                            Temp_View.LayoutRoot.BorderBrush = Brushes.Transparent;
                        }
                    }
                }
            }
        }
        //当用户在惯性画布的最上层松开左键时
        private void Upward_Workspace_Gird_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Acts only while a band is active; a plain click with no band leaves the previous
            // selection untouched.
            if (Is_Multi_Chosen == true)
            {
                if (Current_LoopItem != null)
                {
                    Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
                }
                if(Current_PosItem !=null)
                {
                    Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
                }
                this.Is_Multi_Chosen = false;
                this.Multi_Choose_Start_Point = new Point(0, 0);
                // The band rectangle is detached and replaced by a new, parentless Rectangle so
                // the next band can add it again, since a WPF element can have only one parent.
                Upward_Workspace_Gird.Children.Remove(this.Choose_Rec);
                Choose_Rec = new Rectangle();
                // The selection is rebuilt from scratch on each release rather than added to.
                Multi_Chose_Collection.Clear();
                foreach (UIElement item in this.WorkSpace.Children)
                {
                    // An element is chosen when its InkCanvas Left and Top lie strictly between
                    // Multi_Choose_Point1 and Multi_Choose_Point2, so Point1 must be the smaller
                    // corner; only the top-left corner is tested, not the element's size. With
                    // Point1 (10,10) and Point2 (200,150), an element at Left 50, Top 40 is
                    // chosen, one at Top 160 is not, and one at exactly Left 10 is not. An element
                    // with no Left or Top set reports NaN, for which every comparison is false, so
                    // it is never chosen.
                    if (InkCanvas.GetLeft(item) > this.Multi_Choose_Point1.X && InkCanvas.GetLeft(item) < this.Multi_Choose_Point2.X &&
                        InkCanvas.GetTop(item) > this.Multi_Choose_Point1.Y && InkCanvas.GetTop(item) < this.Multi_Choose_Point2.Y )
                    {

                        // Any child inside the band that is not an ActionRectangle is handled as a
                        // LoopItemVerLabView and highlighted slate blue on its LayoutRoot border;
                        // action rectangles get the same colour as their BorderRectangle fill.
                        ActionRectangle Temp_Act = item as ActionRectangle;
                        if (Temp_Act == null)
                        {
                            LoopItemVerLabView Temp_View = item as LoopItemVerLabView;
                            Temp_View.LayoutRoot.BorderBrush = Brushes.SlateBlue;
                            Multi_Chose_Collection.Add(Temp_View);
                        }
                        else
                        {
                            Temp_Act.BorderRectangle.Fill = Brushes.SlateBlue;
                            Multi_Chose_Collection.Add(Temp_Act);
                        }
                    }
                }
                // Is_Multi_Chosed is set only when at least one element was caught;
                // WorkSpace_MouseLeftButtonUp_Handler uses it to know there is a highlight to
                // clear.
                if (Multi_Chose_Collection.Count != 0)
                {
                    Is_Multi_Chosed = true;
                }
                Is_Multi_Chosen_Start = false;
            }
        }
        //当用户在工作空间最顶层离开时
        private void Upward_Workspace_Gird_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the layer mid-band cancels it: the rectangle is removed and reset as on
            // release, but nothing is selected and Multi_Chose_Collection keeps its contents.
            if (Is_Multi_Chosen == true)
            {
                Is_Multi_Chosen = false;
                this.Multi_Choose_Start_Point = new Point(0, 0);
                Upward_Workspace_Gird.Children.Remove(this.Choose_Rec);
                Choose_Rec = new Rectangle();
            }
        }
        #endregion
        #region "菜单控制事件"
        //用户点击LoopConect按钮时触发此事件
        private void LoopConectButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            // Loop-connect mode can only be switched on here; clicking while it is already on
            // changes nothing.
            if (_toLoopConnect == false)
            {
                this._toLoopConnect = true;
                // The two connect modes exclude each other, so entering loop connect turns
                // ordinary connect mode off.
                if (this._toConnetct == true)
                {
                    this._toConnetct = false;
                    // An ordinary connection already under way is abandoned by clearing its flag
                    // and its LastStroke and ConnectTarget references.
                    if (Is_Connecting == true)
                    {
                        Is_Connecting = false;
                        LastStroke = null;
                        ConnectTarget = null;
                    }
                }
            }
        }
        //用户点击菜单连接启动按钮
        private void Connect_Clicked(object sender, RoutedEventArgs e)
        {
            // Reuses the connect image's handler, passing null for the mouse event arguments, and
            // does nothing while ConnectImg is disabled, so the menu item follows the image's
            // enabled state.
            if (ConnectImg.IsEnabled) this.ConnectImg_MouseLeftButtonUp(sender, null);
        }
        //用户点击菜单制订连线条件按钮
        private void ProofMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the condition window closes, so Is_Cannceled and
            // ProofPositions are read only after the user has finished.
            ProofConnectWindow proofwindow = new ProofConnectWindow();
            proofwindow.ShowDialog();
            if (!proofwindow.Is_Cannceled)
            {
                // The positions are copied into the existing Proof_Positions from index 0 rather
                // than the field being pointed at the dialog's data; a cancelled dialog leaves it
                // unchanged.
                proofwindow.ProofPositions.CopyTo(Proof_Positions, 0);
            }
        }
        //用户单机菜单“关闭连接”按钮
        private void Close_Connect_Clicked(object sender, RoutedEventArgs e)
        {
            // Like Connect_Clicked, calls the disconnect image's handler with null event
            // arguments, and only while DisconnectImg is enabled.
            if (DisconnectImg.IsEnabled) this.DisconnectImg_MouseLeftButtonUp(sender, null);
        }
        #endregion
        #region "界面按钮控制事件"
        //第一个界面选项被点选时执行代码,其中包括将原来页面的工作区内的节点保存至Dictionary以及将此页面的
        //节点元素形象存贮至工作区等工作所需代码。
        private void Menu_Button1_Checked(object sender, RoutedEventArgs e)
        {
            // Menu_Button2 is a generated field that stays null until the window's XAML is
            // connected, so a Checked raised before then makes this whole handler, page swap
            // included, do nothing.
            if (Menu_Button2 != null)
            {
                // Setting the other toggles to false raises their Unchecked events, not Checked,
                // so these assignments do not re-enter the page handlers.
                Menu_Button2.IsChecked = false;
                Menu_Button3.IsChecked = false;
                Menu_Button4.IsChecked = false;
                Menu_Button5.IsChecked = false;
                Menu_Button6.IsChecked = false;
                Menu_Button7.IsChecked = false;
                Menu_Button8.IsChecked = false;
                Menu_Button9.IsChecked = false;
                Menu_Button0.IsChecked = false;
                Change_Selected_Button(1);
                //1、处理Works
                UIElement temppannelelement;
                // The page being left is saved under Last_Button_Num; this has to run before
                // Last_Button_Num is updated at the end, or the current page would be stored under
                // the new page's key.
                if (Works.ContainsKey(this.Last_Button_Num) == false)
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                // Whatever the key held is replaced by an array sized exactly to the current child
                // count, so 5 children give a 5-element snapshot.
                Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
                this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                // Clearing detaches the saved elements from WorkSpace; because a WPF element can
                // have only one parent, they must be removed before a later visit to this page can
                // add them back.
                this.WorkSpace.Children.Clear();
                // A page with no saved entry, such as one never visited, is shown as an empty
                // workspace.
                if (Works.ContainsKey(1))
                {
                    UIElement[] tempworkline = Works[1];
                    for (int i = 0; i < tempworkline.Length; i++)
                    {
                        temppannelelement = tempworkline[i];
                        // Null slots are skipped; snapshots made by CopyTo are fully filled, and
                        // the check also tolerates sparse arrays.
                        if (temppannelelement != null)
                        {
                            this.WorkSpace.Children.Add(temppannelelement);
                        }
                    }
                }
                //2、处理Works_Strokes
                Stroke tempstroke;
                // Connection lines live in the InkCanvas stroke collection, apart from the child
                // elements, so they are saved and restored the same way under the same page key.
                if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
                this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                this.WorkSpace.Strokes.Clear();
                // Strokes are re-added one by one into the now empty collection, keeping their
                // saved order.
                if (Works_Strokes.ContainsKey(1))
                {
                    Stroke[] tempstrokelines = Works_Strokes[1];
                    for (int i = 0; i < tempstrokelines.Length; i++)
                    {
                        tempstroke = tempstrokelines[i];
                        if (tempstroke != null)
                        {
                            this.WorkSpace.Strokes.Add(tempstroke);
                        }
                    }
                }
                //3 修改Last_Button_Num值
                Last_Button_Num = 1;
            }
        }
        /// <summary>
        /// Switches to page 2 like button 1, but without the null guard and without unchecking the
        /// other toggles. On page 3 with 5 elements and 2 strokes, checking button 2 stores a
        /// 5-element array in Works[3] and a 2-stroke array in Works_Strokes[3], loads page 2's
        /// saved items if any, and sets Last_Button_Num to 2.
        /// </summary>
        private void Menu_Button2_Checked(object sender, RoutedEventArgs e)
        {
            Change_Selected_Button(2);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            // Clearing must precede the restore loop so the page's saved elements are not added
            // alongside the outgoing ones.
            this.WorkSpace.Children.Clear();
            if (Works.ContainsKey(2))
            {
                UIElement[] tempworkline = Works[2];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(2))
            {
                Stroke[] tempstrokelines = Works_Strokes[2];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 2;
        }
        /// <summary>
        /// Unchecks every other numbered toggle, then moves the workspace to page 3 with the same
        /// save, clear and restore steps for elements and strokes.
        /// </summary>
        private void Menu_Button3_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(3);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Page 3 is restored only if a snapshot exists under key 3; otherwise the canvas stays
            // empty.
            if (Works.ContainsKey(3))
            {
                UIElement[] tempworkline = Works[3];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            // Stroke snapshot and restore mirror the element steps, so the lines shown always
            // belong to the same page as the elements.
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(3))
            {
                Stroke[] tempstrokelines = Works_Strokes[3];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 3;
        }
        /// <summary>
        /// Same page swap for key 4, after unchecking the other numbered toggles so only one page
        /// button stays checked.
        /// </summary>
        private void Menu_Button4_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(4);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 4's elements, if saved, into the cleared canvas.
            if (Works.ContainsKey(4))
            {
                UIElement[] tempworkline = Works[4];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            // The outgoing page's strokes are saved as an exact-size array before the canvas is
            // cleared.
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(4))
            {
                Stroke[] tempstrokelines = Works_Strokes[4];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 4;
        }
        /// <summary>
        /// Same page swap for key 5; the saved arrays are reused as stored, so elements keep their
        /// positions between visits.
        /// </summary>
        private void Menu_Button5_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(5);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Only page 5's own snapshot is loaded; other pages' entries in Works are left
            // untouched.
            if (Works.ContainsKey(5))
            {
                UIElement[] tempworkline = Works[5];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(5))
            {
                Stroke[] tempstrokelines = Works_Strokes[5];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 5;
        }
        /// <summary>
        /// Same page swap for key 6, with the other toggles unchecked first.
        /// </summary>
        private void Menu_Button6_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(6);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 6's elements, if saved; a never-visited page shows nothing.
            if (Works.ContainsKey(6))
            {
                UIElement[] tempworkline = Works[6];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            // Restores page 6's strokes from Works_Strokes under the same key.
            if (Works_Strokes.ContainsKey(6))
            {
                Stroke[] tempstrokelines = Works_Strokes[6];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 6;
        }
        /// <summary>
        /// Same page swap for key 7, with the other toggles unchecked first.
        /// </summary>
        private void Menu_Button7_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(7);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 7's elements, if saved, after the outgoing page has been stored and
            // cleared.
            if (Works.ContainsKey(7))
            {
                UIElement[] tempworkline = Works[7];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(7))
            {
                Stroke[] tempstrokelines = Works_Strokes[7];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 7;
        }
        /// <summary>
        /// Same page swap for key 8, with the other toggles unchecked first.
        /// </summary>
        private void Menu_Button8_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(8);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 8's elements, if saved.
            if (Works.ContainsKey(8))
            {
                UIElement[] tempworkline = Works[8];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            // Restores page 8's strokes, if saved.
            if (Works_Strokes.ContainsKey(8))
            {
                Stroke[] tempstrokelines = Works_Strokes[8];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 8;
        }
        /// <summary>
        /// Same page swap for key 9, with the other toggles unchecked first.
        /// </summary>
        private void Menu_Button9_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(9);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 9's elements, if saved.
            if (Works.ContainsKey(9))
            {
                UIElement[] tempworkline = Works[9];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(9))
            {
                Stroke[] tempstrokelines = Works_Strokes[9];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 9;
        }
        /// <summary>
        /// Button 0 maps to page key 0, so across these handlers the page keys run from 0 to 10.
        /// </summary>
        private void Menu_Button0_Checked(object sender, RoutedEventArgs e)
        {
            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Change_Selected_Button(0);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 0's elements, if saved; key 0 is an ordinary key in Works like the
            // others.
            if (Works.ContainsKey(0))
            {
                UIElement[] tempworkline = Works[0];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            // Restores page 0's strokes, if saved.
            if (Works_Strokes.ContainsKey(0))
            {
                Stroke[] tempstrokelines = Works_Strokes[0];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 0;
        }
        /// <summary>
        /// Menu_Button11 maps to page key 10 and, like button 2, unchecks no other toggle here.
        /// </summary>
        private void Menu_Button11_Checked(object sender, RoutedEventArgs e)
        {
            Change_Selected_Button(10);
            //1、处理Works
            UIElement temppannelelement;
            if (Works.ContainsKey(this.Last_Button_Num) == false)
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[this.WorkSpace.Children.Count];
            this.WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            this.WorkSpace.Children.Clear();
            // Restores page 10's elements, if saved, after the outgoing page has been stored under
            // Last_Button_Num.
            if (Works.ContainsKey(10))
            {
                UIElement[] tempworkline = Works[10];
                for (int i = 0; i < tempworkline.Length; i++)
                {
                    temppannelelement = tempworkline[i];
                    if (temppannelelement != null)
                    {
                        this.WorkSpace.Children.Add(temppannelelement);
                    }
                }
            }
            //2、处理Works_Strokes
            Stroke tempstroke;
            if (Works_Strokes.ContainsKey(this.Last_Button_Num) == false)
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[this.WorkSpace.Strokes.Count];
            this.WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            this.WorkSpace.Strokes.Clear();
            // Restores page 10's strokes, if saved; Last_Button_Num then becomes 10 so the next
            // switch saves this page under key 10.
            if (Works_Strokes.ContainsKey(10))
            {
                Stroke[] tempstrokelines = Works_Strokes[10];
                for (int i = 0; i < tempstrokelines.Length; i++)
                {
                    tempstroke = tempstrokelines[i];
                    if (tempstroke != null)
                    {
                        this.WorkSpace.Strokes.Add(tempstroke);
                    }
                }
            }
            //3 修改Last_Button_Num值
            Last_Button_Num = 10;
        }
        #endregion
    }
}
