/*
 * Builds the flow-chart blocks (ActionRectangle) that this editor window works with, and handles a
 * few window-level actions. Each creator wires the block's mouse events and a right-click menu to
 * handlers of this window, so how a block behaves depends on which creator made it: an in-loop
 * block, a special block, or the start block of a program. Change_Selected_Button keeps the
 * program selector in step with NameDict and highlights the chosen button. Menu_Copy_Click records
 * what is to be pasted in CopyType and Copy_Target. Closing the window shuts PEC and clears the
 * shared isWorking flag.
 */
namespace WPFPriviRel
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Builds a block for use inside a loop from _tartgetAR. The special flag is always carried
        /// over. If the target has been set up (_Is_Seted), its delay, speed, music state, music
        /// number and Position are carried over too. An unset target yields a fresh block with the
        /// default speed of 30. No item number is given to the constructor, unlike
        /// Creat_Special_Rec.
        /// </summary>
        private ActionRectangle Creat_In_Loop_Rec(ActionRectangle _tartgetAR)
        {
            ActionRectangle item = new ActionRectangle();
            if (_tartgetAR.Is_Special_Item)
            {
                item.Is_Special_Item = true;
            }
            if (_tartgetAR._Is_Seted)
            {
                item.Item_Delay = _tartgetAR.Item_Delay;
                item.Item_Speed = _tartgetAR.Item_Speed;
                item.Item_Music_State = _tartgetAR.Item_Music_State;
                item.Item_Music_Number = _tartgetAR.Item_Music_Number;
                // CopyTo writes the target's Position elements into the new block's own Position,
                // starting at index 0. That Position must therefore already exist with room for
                // all of them. The values are copied element by element rather than the new block
                // taking over the target's Position.
                _tartgetAR.Position.CopyTo(item.Position, 0);
                item._Is_Seted = true;
            }
            else
            {
                // This is the same default speed that Creat_Special_Rec gives to new special
                // blocks.
                item.Item_Speed = 30;
            }
            // In-loop blocks use their own InLoopRect handlers for double-click and the left
            // button. They share only NewRect_PreviewMouseDown with the other blocks.
            item.MouseDoubleClick += new MouseButtonEventHandler(this.InLoopRect_MouseDoubleClick);
            item.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
            item.MouseLeftButtonUp += new MouseButtonEventHandler(this.InLoopRect_MouseLeftButtonUp);
            item.MouseLeftButtonDown += new MouseButtonEventHandler(this.InLoopRect_MouseLeftButtonDown);
            // The in-loop menu offers only edit action (编辑动作) and delete module (删除模块), with no
            // connect, set-as-start or copy entry. Deletion goes to
            // EditMenu_inLoopPos_Delete_Cliced rather than Menu_DeletePos_Click.
            ContextMenu contextMenu2 = new ContextMenu
            {
                Effect = new DropShadowEffect(),
                Opacity = 0.8
            };
            MenuItem newItem = new MenuItem
            {
                Header = "编辑动作"
            };
            newItem.Click += new RoutedEventHandler(this.EditMenu_Pos_Click);
            Separator separator = new Separator();
            MenuItem item3 = new MenuItem
            {
                Header = "删除模块"
            };
            item3.Click += new RoutedEventHandler(this.EditMenu_inLoopPos_Delete_Cliced);
            contextMenu2.Items.Add(newItem);
            contextMenu2.Items.Add(separator);
            contextMenu2.Items.Add(item3);
            item.ContextMenu = contextMenu2;
            return item;
        }

        /// <summary>
        /// Creates a special block numbered from ItemNumber. The block is returned, not added to
        /// WorkSpace, so the caller has to place it.
        /// </summary>
        private ActionRectangle Creat_Special_Rec()
        {
            // Takes the current ItemNumber and then advances the counter, so consecutive calls get
            // distinct numbers. For example, with ItemNumber at 5 this block gets 5 and the next
            // call gets 6.
            ActionRectangle item = new ActionRectangle(this.ItemNumber);
            this.ItemNumber++;
            // The menu order is: set as start, edit action, connect module, delete module, clear
            // connections, copy, with separators between groups. Menu_Copy_Click copies
            // Current_PosItem rather than the menu's own block, so that field has to name this
            // block when copy is clicked.
            ContextMenu contextMenu2 = new ContextMenu();
            contextMenu2.Effect = new DropShadowEffect();
            contextMenu2.Opacity = 0.8;
            MenuItem item2 = new MenuItem();
            item2.Header = "设为开始";
            item2.Click += new RoutedEventHandler(this.Menu_SetAsStart_Click);
            Separator separator = new Separator();
            MenuItem item3 = new MenuItem();
            item3.Header = "编辑动作";
            item3.Click += new RoutedEventHandler(this.EditMenu_Pos_Click);
            Separator separator2 = new Separator();
            MenuItem item4 = new MenuItem();
            item4.Header = "连接模块";
            item4.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);
            Separator separator3 = new Separator();
            MenuItem item5 = new MenuItem();
            item5.Header = "删除模块";
            item5.Click += new RoutedEventHandler(this.Menu_DeletePos_Click);
            MenuItem item6 = new MenuItem();
            item6.Header = "清除连接";
            item6.Click += new RoutedEventHandler(this.Clear_Connector_Click);
            MenuItem item7 = new MenuItem();
            item7.Header = "复制";
            item7.Click += new RoutedEventHandler(this.Menu_Copy_Click);
            Separator separator4 = new Separator();
            contextMenu2.Items.Add(item2);
            contextMenu2.Items.Add(separator);
            contextMenu2.Items.Add(item3);
            contextMenu2.Items.Add(separator2);
            contextMenu2.Items.Add(item4);
            contextMenu2.Items.Add(separator3);
            contextMenu2.Items.Add(item5);
            contextMenu2.Items.Add(item6);
            contextMenu2.Items.Add(separator4);
            contextMenu2.Items.Add(item7);
            item.ContextMenu = contextMenu2;
            // Unlike in-loop blocks, these also get the NewRect preview-left-button, enter and
            // leave handlers. This is the same set the start block gets, plus double-click.
            item.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseLeftButtonDown);
            item.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
            item.MouseDoubleClick += new MouseButtonEventHandler(this.NewRect_MouseDoubleClick);
            item.MouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonDown);
            item.MouseLeftButtonUp += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonUp);
            item.MouseEnter += new MouseEventHandler(this.NewRect_MouseEnter);
            item.MouseLeave += new MouseEventHandler(this.NewRect_MouseLeave);
            // Sets the default speed of 30 and the label 特殊动作 (special action).
            item.Item_Speed = 30;
            item.Is_Special_Item = true;
            item.Text_Content.Text = "特殊动作";
            return item;
        }

        private void Change_Selected_Button(int Number)
        {
            // The program being left keeps the label's name, as a switch by name does, and the
            // label and the name box show the new program's name, or its number until it has one.
            if (!NameDict.ContainsKey(Last_Button_Num))
            {
                // The name is only added when missing, so a name already recorded for
                // Last_Button_Num is never overwritten here.
                NameDict.Add(Last_Button_Num, NumberNow.Text);
            }
            NumberNow.Text = NameDict.ContainsKey(Number) ? NameDict[Number] : Number.ToString();
            JumpToNumber.Text = NumberNow.Text;
            // Every button is reset to black first so that only the one matching Number ends up
            // red. A Number outside 0 to 24 leaves all of them black.
            this.Button_0.Foreground = Brushes.Black;
            this.Button_1.Foreground = Brushes.Black;
            this.Button_2.Foreground = Brushes.Black;
            this.Button_3.Foreground = Brushes.Black;
            this.Button_4.Foreground = Brushes.Black;
            this.Button_5.Foreground = Brushes.Black;
            this.Button_6.Foreground = Brushes.Black;
            this.Button_7.Foreground = Brushes.Black;
            this.Button_8.Foreground = Brushes.Black;
            this.Button_9.Foreground = Brushes.Black;
            this.Button_10.Foreground = Brushes.Black;
            this.Button_11.Foreground = Brushes.Black;
            this.Button_Left.Foreground = Brushes.Black;
            this.Button_Right.Foreground = Brushes.Black;
            this.Button_Up.Foreground = Brushes.Black;
            this.Button_Down.Foreground = Brushes.Black;
            this.Button_Menu.Foreground = Brushes.Black;
            this.Button_OuterPort_1.Foreground = Brushes.Black;
            this.Button_OuterPort_2.Foreground = Brushes.Black;
            this.Button_OuterPort_3.Foreground = Brushes.Black;
            this.Button_OuterPort_4.Foreground = Brushes.Black;
            this.Button_OuterPort_5.Foreground = Brushes.Black;
            this.Button_OuterPort_6.Foreground = Brushes.Black;
            this.Button_OuterPort_7.Foreground = Brushes.Black;
            this.Button_OuterPort_8.Foreground = Brushes.Black;
            // 0 to 11 map to Button_0 to Button_11, 12 to 15 map to Up, Down, Left and Right, 16
            // (0x10) maps to Menu, and 17 to 24 map to OuterPort_1 to OuterPort_8. For example,
            // 0x13, which is 19, lights OuterPort_3.
            switch (Number)
            {
                case 0:
                    this.Button_0.Foreground = Brushes.Red;
                    break;

                case 1:
                    this.Button_1.Foreground = Brushes.Red;
                    break;

                case 2:
                    this.Button_2.Foreground = Brushes.Red;
                    break;

                case 3:
                    this.Button_3.Foreground = Brushes.Red;
                    break;

                case 4:
                    this.Button_4.Foreground = Brushes.Red;
                    break;

                case 5:
                    this.Button_5.Foreground = Brushes.Red;
                    break;

                case 6:
                    this.Button_6.Foreground = Brushes.Red;
                    break;

                case 7:
                    this.Button_7.Foreground = Brushes.Red;
                    break;

                case 8:
                    this.Button_8.Foreground = Brushes.Red;
                    break;

                case 9:
                    this.Button_9.Foreground = Brushes.Red;
                    break;

                case 10:
                    this.Button_10.Foreground = Brushes.Red;
                    break;

                case 11:
                    this.Button_11.Foreground = Brushes.Red;
                    break;

                case 12:
                    this.Button_Up.Foreground = Brushes.Red;
                    break;

                case 13:
                    this.Button_Down.Foreground = Brushes.Red;
                    break;

                case 14:
                    this.Button_Left.Foreground = Brushes.Red;
                    break;

                case 15:
                    this.Button_Right.Foreground = Brushes.Red;
                    break;

                case 0x10:
                    this.Button_Menu.Foreground = Brushes.Red;
                    break;

                case 0x11:
                    this.Button_OuterPort_1.Foreground = Brushes.Red;
                    break;

                case 0x12:
                    this.Button_OuterPort_2.Foreground = Brushes.Red;
                    break;

                case 0x13:
                    this.Button_OuterPort_3.Foreground = Brushes.Red;
                    break;

                case 20:
                    this.Button_OuterPort_4.Foreground = Brushes.Red;
                    break;

                case 0x15:
                    this.Button_OuterPort_5.Foreground = Brushes.Red;
                    break;

                case 0x16:
                    this.Button_OuterPort_6.Foreground = Brushes.Red;
                    break;

                case 0x17:
                    this.Button_OuterPort_7.Foreground = Brushes.Red;
                    break;

                case 0x18:
                    this.Button_OuterPort_8.Foreground = Brushes.Red;
                    break;
            }
        }

        /// <summary>
        /// Creates the start block for program Number, adds it to WorkSpace at once at 450, 100 and
        /// records it in Start_AR. Its 40-unit corner radius sets it apart from other blocks. It is
        /// marked as already set, already connected and a loop end from the start.
        /// </summary>
        private void Creat_StartRect(int Number)
        {
            ActionRectangle item = new ActionRectangle();
            item.rectangle.RadiusX = 40.0;
            item.rectangle.RadiusY = 40.0;
            item.rectangle_Copy.RadiusX = 40.0;
            item.rectangle_Copy.RadiusY = 40.0;
            item.Text_Content.Text = "初始位置";
            item.Item_be_Connected = true;
            this.WorkSpace.Children.Add(item);
            // The start block can only be connected or have its connections cleared. It has no
            // edit, delete or copy entry and no double-click handler, so it cannot be edited or
            // removed through its own menu.
            ContextMenu contextMenu2 = new ContextMenu();
            contextMenu2.Effect = new DropShadowEffect();
            contextMenu2.Opacity = 0.8;
            MenuItem item2 = new MenuItem();
            item2.Header = "连接模块";
            item2.Click += new RoutedEventHandler(this.Menu_ConnetPos_Click);
            MenuItem item3 = new MenuItem();
            item3.Header = "清除连接";
            item3.Click += new RoutedEventHandler(this.Clear_Connector_Click);
            Separator separator = new Separator();
            contextMenu2.Items.Add(item2);
            contextMenu2.Items.Add(separator);
            contextMenu2.Items.Add(item3);
            item.ContextMenu = contextMenu2;
            item.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseLeftButtonDown);
            item.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
            item.MouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonDown);
            item.MouseLeftButtonUp += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonUp);
            item.MouseEnter += new MouseEventHandler(this.NewRect_MouseEnter);
            item.MouseLeave += new MouseEventHandler(this.NewRect_MouseLeave);
            item.Is_Start_Item = true;
            item._Is_Seted = true;
            InkCanvas.SetLeft(item, 450.0);
            InkCanvas.SetTop(item, 100.0);
            item._Is_Loop_End = true;
            item.Item_Belonged = Number;
            // Assigning here replaces whatever block was stored under Number.
            this.Start_AR[Number] = item;
        }

        /// <summary>
        /// Dismisses the warning panel by hiding WarningGrid. Hidden keeps the panel's layout
        /// space, unlike Collapsed.
        /// </summary>
        private void MessageConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            this.WarningGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// PEC is closed before isWorking is cleared. isWorking is static, so it is shared by every
        /// FlowChartContent and reads false again once this window closes.
        /// </summary>
        private void FlowChartContent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.PEC.close();
            FlowChartContent.isWorking = false;
        }

        /// <summary>
        /// Enables paste on the WorkSpace menu and records what to paste. A single copy stores
        /// CopyType 1 and puts Current_PosItem in Copy_Target. A multi-selection stores CopyType 3
        /// and leaves Copy_Target unchanged.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            if (!this.Is_Multi_Chosed)
            {
                // Scans for the first MenuItem headed 粘贴 (paste), stopping at the first match.
                // Separators fail the cast and are skipped.
                foreach (object obj2 in this.WorkSpace.ContextMenu.Items)
                {
                    MenuItem item = obj2 as MenuItem;
                    if (item != null)
                    {
                        if (item.Header.ToString() == "粘贴")
                        {
                            item.IsEnabled = true;
                            break;
                        }
                    }
                }
                this.CopyType = 1;
                this.Copy_Target = this.Current_PosItem;
            }
            else
            {
                // This is the same paste-enabling scan as in the single-copy branch.
                foreach (object obj1 in this.WorkSpace.ContextMenu.Items)
                {
                    MenuItem item = obj1 as MenuItem;
                    if (item != null)
                    {
                        if (item.Header.ToString() == "粘贴")
                        {
                            item.IsEnabled = true;
                            break;
                        }
                    }
                }
                // Copy_Target keeps whatever value it had before.
                this.CopyType = 3;
            }
        }
    }
}
