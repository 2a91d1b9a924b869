/*
 * Switches one shared surface, WorkSpace, between numbered pages, and can also reset the whole
 * editor to a blank state. Each Checked handler saves the elements and ink strokes now on
 * WorkSpace under the key held in Last_Button_Num. It then empties WorkSpace, reloads whatever was
 * saved under its own key, and records that key as the new Last_Button_Num. The Works and
 * Works_Strokes dictionaries are the only place where pages that are not on screen are kept, so
 * Last_Button_Num has to name the page being shown. The Click handlers only set IsChecked on a
 * menu toggle, which leads to the matching Checked handler, and the menu item handler rebuilds
 * every editor field to its starting value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using HidSharp;

namespace WPFPriviRel {
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window {
        /// <summary>
        /// Shows page 11 on WorkSpace. The steps run in a fixed order: Change_Selected_Button, then
        /// save the page being left under the old Last_Button_Num, then load page 11, and only at
        /// the end overwrite Last_Button_Num, because both saves use it as the key of the outgoing
        /// page. If Last_Button_Num is already 11, the current content is saved under 11, cleared
        /// and re-added from that same snapshot, so WorkSpace ends up as it began.
        /// </summary>
        private void Menu_Button12_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(11);

            // Creates an entry for the outgoing page the first time it is saved; the next line
            // sets its value in either case.
            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            // The snapshot array is sized to exactly the current child count, so CopyTo at index 0
            // fills it with no spare slots. For example, 3 children give a 3-slot array, and no
            // children give an empty array, which stores the page as blank.
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            // The copy must come before Clear, because after clearing, the elements can be reached
            // only through this array. Clearing also removes them from WorkSpace, so they can be
            // added back as its children when this page is shown again.
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // A page never visited before has no key, so WorkSpace stays empty for it. Null slots
            // are skipped when elements are re-added.
            if (Works.ContainsKey(11)) {
                foreach (UIElement c in Works[11]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            // Ink strokes are kept apart from the child elements, in Works_Strokes, under the same
            // keys and with the same save, clear and reload sequence.
            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            // Sized to WorkSpace.Strokes.Count for the same reason as the element snapshot, so 5
            // strokes fill a 5-slot array exactly.
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            // Copy before Clear, as with the elements, or the outgoing page's ink would be lost.
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            // Restores strokes for page 11 only if some were saved earlier; otherwise the page has
            // no ink.
            if (Works_Strokes.ContainsKey(11)) {
                foreach (Stroke s in Works_Strokes[11]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Set last, so the next switch saves the content now on screen under 11.
            Last_Button_Num = 11;
        }

        /// <summary>
        /// Same sequence as the page-11 handler, for key 12. Only the numeric literal differs
        /// between these handlers, so the value passed to Change_Selected_Button, both ContainsKey
        /// lookups, both reload loops and the final assignment must all agree. Otherwise content is
        /// saved under one key and reloaded from another.
        /// </summary>
        private void Menu_Button_UP_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(12);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 12, if any exist.
            if (Works.ContainsKey(12)) {
                foreach (UIElement c in Works[12]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            // Reloads strokes saved under key 12; a page first seen here starts with no ink.
            if (Works_Strokes.ContainsKey(12)) {
                foreach (Stroke s in Works_Strokes[12]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Key 12 is now the page on screen and the key the next switch saves under.
            Last_Button_Num = 12;
        }

        /// <summary>
        /// Key 13. The outgoing page is saved under Last_Button_Num before anything of page 13 is
        /// loaded.
        /// </summary>
        private void Menu_Button_DOWN_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(13);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Elements saved under 13 come back in their stored order, with null slots skipped.
            if (Works.ContainsKey(13)) {
                foreach (UIElement c in Works[13]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(13)) {
                foreach (Stroke s in Works_Strokes[13]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 13 becomes the current key.
            Last_Button_Num = 13;
        }

        /// <summary>
        /// Uses key 15, while the LEFT handler below uses 14, so the keys follow their numeric
        /// values and not the order of the handlers in this file.
        /// </summary>
        private void Menu_Button_RIGHT_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(15);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 15.
            if (Works.ContainsKey(15)) {
                foreach (UIElement c in Works[15]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(15)) {
                foreach (Stroke s in Works_Strokes[15]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 15 becomes the current key.
            Last_Button_Num = 15;
        }

        /// <summary>
        /// Key 14; same save, clear and reload order as the other handlers.
        /// </summary>
        private void Menu_Button_LEFT_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(14);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 14.
            if (Works.ContainsKey(14)) {
                foreach (UIElement c in Works[14]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(14)) {
                foreach (Stroke s in Works_Strokes[14]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 14 becomes the current key.
            Last_Button_Num = 14;
        }

        /// <summary>
        /// Key 16. The save steps still use the previous page's key, for example 14 if LEFT was the
        /// last page shown.
        /// </summary>
        private void Menu_Button_MENU_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(16);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 16.
            if (Works.ContainsKey(16)) {
                foreach (UIElement c in Works[16]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(16)) {
                foreach (Stroke s in Works_Strokes[16]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 16 becomes the current key.
            Last_Button_Num = 16;
        }

        /// <summary>
        /// The eight OuterPort handlers use consecutive keys from 17 to 24: port n maps to key 16 +
        /// n, so port 1 gives 17.
        /// </summary>
        private void Menu_Button_OuterPort1_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(17);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 17.
            if (Works.ContainsKey(17)) {
                foreach (UIElement c in Works[17]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(17)) {
                foreach (Stroke s in Works_Strokes[17]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 17 becomes the current key.
            Last_Button_Num = 17;
        }

        /// <summary>
        /// Port 2, key 18; the snapshot of the outgoing page is taken before WorkSpace is cleared.
        /// </summary>
        private void Menu_Button_OuterPort2_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(18);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 18.
            if (Works.ContainsKey(18)) {
                foreach (UIElement c in Works[18]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(18)) {
                foreach (Stroke s in Works_Strokes[18]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 18;
        }

        /// <summary>
        /// Port 3, key 19.
        /// </summary>
        private void Menu_Button_OuterPort3_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(19);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 19.
            if (Works.ContainsKey(19)) {
                foreach (UIElement c in Works[19]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(19)) {
                foreach (Stroke s in Works_Strokes[19]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 19;
        }

        /// <summary>
        /// Port 4, key 20.
        /// </summary>
        private void Menu_Button_OuterPort4_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(20);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 20.
            if (Works.ContainsKey(20)) {
                foreach (UIElement c in Works[20]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(20)) {
                foreach (Stroke s in Works_Strokes[20]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 20;
        }

        /// <summary>
        /// Port 5, key 21.
        /// </summary>
        private void Menu_Button_OuterPort5_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(21);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 21.
            if (Works.ContainsKey(21)) {
                foreach (UIElement c in Works[21]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(21)) {
                foreach (Stroke s in Works_Strokes[21]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 21;
        }

        /// <summary>
        /// Port 6, key 22.
        /// </summary>
        private void Menu_Button_OuterPort6_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(22);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 22.
            if (Works.ContainsKey(22)) {
                foreach (UIElement c in Works[22]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(22)) {
                foreach (Stroke s in Works_Strokes[22]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 22;
        }

        /// <summary>
        /// Port 7, key 23.
        /// </summary>
        private void Menu_Button_OuterPort7_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(23);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 23.
            if (Works.ContainsKey(23)) {
                foreach (UIElement c in Works[23]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(23)) {
                foreach (Stroke s in Works_Strokes[23]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            Last_Button_Num = 23;
        }

        /// <summary>
        /// Port 8, key 24, the highest key these handlers use.
        /// </summary>
        private void Menu_Button_OuterPort8_Checked(object sender, RoutedEventArgs e) {
            Change_Selected_Button(24);

            if (!Works.ContainsKey(Last_Button_Num)) {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];

            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();

            // Reloads elements saved under key 24.
            if (Works.ContainsKey(24)) {
                foreach (UIElement c in Works[24]) {
                    if (c != null) WorkSpace.Children.Add(c);
                }
            }

            if (!Works_Strokes.ContainsKey(Last_Button_Num)) {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];

            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();

            if (Works_Strokes.ContainsKey(24)) {
                foreach (Stroke s in Works_Strokes[24]) {
                    if (s != null) WorkSpace.Strokes.Add(s);
                }
            }
            // Page 24 becomes the current key.
            Last_Button_Num = 24;
        }

        /// <summary>
        /// Setting IsChecked to true raises the toggle's Checked event only when the value changes.
        /// The page switch itself happens in the Checked handler wired to Menu_Button1, not here,
        /// and if Menu_Button1 is already checked, nothing further happens.
        /// </summary>
        private void Button_1_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button1.IsChecked = true;
        }
        private void Button_2_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button2.IsChecked = true;
        }
        private void Button_3_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button3.IsChecked = true;
        }
        private void Button_4_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button4.IsChecked = true;
        }
        private void Button_5_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button5.IsChecked = true;
        }
        private void Button_6_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button6.IsChecked = true;
        }
        private void Button_7_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button7.IsChecked = true;
        }
        private void Button_8_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button8.IsChecked = true;
        }
        private void Button_9_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button9.IsChecked = true;
        }
        /// <summary>
        /// Button 0 checks Menu_Button0, which follows Button 9 checking Menu_Button9.
        /// </summary>
        private void Button_0_Clicked(object sender, RoutedEventArgs e) {
            Menu_Button0.IsChecked = true;
        }
        /// <summary>
        /// Returns the editor to a blank state. WorkSpace is cleared, and then the stored
        /// dictionaries are replaced, so no saved page survives. Last_Button_Num goes back to 1, so
        /// the next Checked handler saves the blank workspace under key 1. For example, checking
        /// OuterPort1 then stores two empty arrays at key 1 and, finding no key 17, leaves
        /// WorkSpace empty.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            WorkSpace.Children.Clear();
            WorkSpace.Strokes.Clear();
            Works = new SortedDictionary<int, UIElement[]>();
            Works_Strokes = new SortedDictionary<int, Stroke[]>();
            // The start rectangles are dropped along with the saved pages.
            Start_AR = new SortedDictionary<int, ActionRectangle>();
            Last_Button_Num = 1;
            // Every press, drag, drop and connect flag goes back to false, so the next mouse
            // action starts with no gesture in progress.
            _isDown = false;
            _isDoubleClick = false;
            _isOverItem = false;
            _isDragging = false;
            _isLoopConnecting = false;
            _toLoopConnect = false;
            _isdropping = false;
            _isdragout = false;
            // New arrays of 100 data values and 24 positions, all zero.
            Data = new double[100];
            Current_Positions = new Double[24];
            _startPoint = new Point();
            // Item, move-type, loop and connection counters restart from 0.
            ItemNumber = 0;
            ItemMoveType = 0;
            LoopNumber = 0;
            // Connectors and the move and loop targets are replaced with new empty instances
            // rather than null, while the stroke references further down are set to null.
            _Item_Connected_From = new Connector();
            _Item_Connected_To = new Connector();
            _LoopItem_Connector = new Connector();
            MoveTarget = new object();
            Current_LoopItem = new LoopItemVerLabView();
            Current_PosItem = new ActionRectangle();
            ItemConnectionNumber = 0;
            // New empty collections for connectors, loop connectors and the last loop strokes.
            ConnectorCollection = new Collection<Connector>();
            Rectangle_LoopConnector_Collection = new Collection<Connector>();
            Last_Rectangle_LoopStroks = new StrokeCollection();
            // Start, end, line and cursor points all go back to (0, 0).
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
            // New empty point and stroke collections for line drawing.
            Lines = new StylusPointCollection();
            _Strokes = new StrokeCollection();
            // These last-stroke references and ConnectTarget become null rather than new objects.
            LastStroke = null;
            Last_Up_Stroke = null;
            Last_Down_Stroke = null;
            Last_Loop_Stroke = null;
            ConnectTarget = null;
            CurrentLoopItem = new LoopItemVerLabView();
        }
        /// <summary>
        /// Button 10 checks Menu_Button11.
        /// </summary>
        private void Button_10_Click(object sender, RoutedEventArgs e) {
            Menu_Button11.IsChecked = true;
        }
        /// <summary>
        /// Button 11 checks Menu_Button12, whose Checked handler above shows page key 11.
        /// </summary>
        private void Button_11_Click(object sender, RoutedEventArgs e) {
            Menu_Button12.IsChecked = true;
        }
        /// <summary>
        /// The arrow and Menu buttons forward to the direction toggles, whose handlers above use
        /// keys 12 to 16.
        /// </summary>
        private void Button_Left_Click(object sender, RoutedEventArgs e) {
            Menu_Button_LEFT.IsChecked = true;
        }
        private void Button_Right_Click(object sender, RoutedEventArgs e) {
            Menu_Button_RIGHT.IsChecked = true;
        }
        private void Button_Up_Click(object sender, RoutedEventArgs e) {
            Menu_Button_UP.IsChecked = true;
        }
        private void Button_Down_Click(object sender, RoutedEventArgs e) {
            Menu_Button_DOWN.IsChecked = true;
        }
        private void Button_Menu_Click(object sender, RoutedEventArgs e) {
            Menu_Button_MENU.IsChecked = true;
        }
        /// <summary>
        /// Each OuterPort button n checks Menu_Button_OuterPortn, which leads to the handler with
        /// key 16 + n.
        /// </summary>
        private void Button_OuterPort_1_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort1.IsChecked = true;
        }
        private void Button_OuterPort_2_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort2.IsChecked = true;
        }
        private void Button_OuterPort_3_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort3.IsChecked = true;
        }
        private void Button_OuterPort_4_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort4.IsChecked = true;
        }
        private void Button_OuterPort_5_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort5.IsChecked = true;
        }
        private void Button_OuterPort_6_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort6.IsChecked = true;
        }
        private void Button_OuterPort_7_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort7.IsChecked = true;
        }
        private void Button_OuterPort_8_Click(object sender, RoutedEventArgs e) {
            Menu_Button_OuterPort8.IsChecked = true;
        }

        /// <summary>
        /// Closes this window.
        /// </summary>
        private void Menu_Quit_Clicked(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Reuses the image-opening handler, passing null for its event arguments because no mouse
        /// event exists here.
        /// </summary>
        private void Menu_Open_File_Clicked(object sender, RoutedEventArgs e) {
            this.OpenFileImg_MouseLeftButtonUp(sender, null);
        }
    }
}
