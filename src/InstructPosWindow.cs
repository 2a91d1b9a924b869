/*
 * Shows a modal dialog where the user picks a built-in action, a music option and a delay, and
 * hands the choice back through public fields after it closes. The mode passed to a constructor
 * decides which action list the combo box shows and how a combo index maps to the stored action
 * number. The five-argument constructor also preloads the music state, music code and delay, so an
 * existing setting can be edited. Radio-button handlers keep the three music options exclusive and
 * enable or disable the two code boxes, while text handlers clamp typed values.
 * Button_Accept_Clicked turns the controls back into Instruct_Pos_Number, Music_State, Music_Bit
 * and Delay, clears Is_Canceled and closes.
 */
namespace WPFPriviRel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// InstructPosWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InstructPosWindow : Window
    {
        /// <summary>
        /// Set false only by Accept, so callers can read it after ShowDialog returns; closing the
        /// window any other way leaves it cancelled.
        /// </summary>
        public bool Is_Canceled = true;
        /// <summary>
        /// Resulting action number, -1 until something sets it. The mode constructors reset it to
        /// 0, and in modes 1 to 4 Accept overwrites it from the combo box. The InstructPos_* click
        /// handlers set it directly, and in any other mode they are its only source.
        /// </summary>
        public int Instruct_Pos_Number = -1;
        /// <summary>
        /// Music code made of two parts, the high part times 256 plus the low part. Accept leaves
        /// it unchanged when no music radio button is checked.
        /// </summary>
        public int Music_Bit = 0x404;
        /// <summary>
        /// Music option as Accept writes it: 2 for the custom-code radio button, 3 for continue and
        /// 4 for stop, so the default 3 means continue.
        /// </summary>
        public int Music_State = 3;
        public int Delay;
        /// <summary>
        /// Selects both the combo list and the index mapping. The parameterless constructor leaves
        /// it at 0, so neither the combo items nor Accept's mapping are touched in that case.
        /// </summary>
        private int Mode;

        public InstructPosWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the dialog for a new step with action number 0. Mode 3 replaces the combo items
        /// with a fixed list of four entries and mode 4 with five entries; any other mode keeps the
        /// combo box's existing items.
        /// </summary>
        public InstructPosWindow(int Mode_Code)
        {
            this.Mode = 0;
            this.InitializeComponent();
            this.Instruct_Pos_Number = 0;
            this.Mode = Mode_Code;
            if (this.Mode == 2)
            {
            }
            else if (this.Mode == 3)
            {
                this.Instruct_ComboBox.Items.Clear();
                ComboBoxItem newItem = new ComboBoxItem();
                newItem.Content = "1. 左转";
                this.Instruct_ComboBox.Items.Add(newItem);
                ComboBoxItem item2 = new ComboBoxItem();
                item2.Content = "2. 前进";
                this.Instruct_ComboBox.Items.Add(item2);
                ComboBoxItem item3 = new ComboBoxItem();
                item3.Content = "3. 右转";
                this.Instruct_ComboBox.Items.Add(item3);
                ComboBoxItem item4 = new ComboBoxItem();
                item4.Content = "4. 舞蹈";
                this.Instruct_ComboBox.Items.Add(item4);
            }
            else if (this.Mode == 4)
            {
                this.Instruct_ComboBox.Items.Clear();
                ComboBoxItem item5 = new ComboBoxItem();
                item5.Content = "1. 前翻";
                this.Instruct_ComboBox.Items.Add(item5);
                ComboBoxItem item6 = new ComboBoxItem();
                item6.Content = "2. 后翻";
                this.Instruct_ComboBox.Items.Add(item6);
                ComboBoxItem item7 = new ComboBoxItem();
                item7.Content = "3. 前进一步";
                this.Instruct_ComboBox.Items.Add(item7);
                ComboBoxItem item8 = new ComboBoxItem();
                item8.Content = "4. 前进三步";
                this.Instruct_ComboBox.Items.Add(item8);
                ComboBoxItem item9 = new ComboBoxItem();
                item9.Content = "5. 连续前进";
                this.Instruct_ComboBox.Items.Add(item9);
            }
        }

        /// <summary>
        /// Builds the dialog to edit an existing step. Seted_Number is the stored action number,
        /// Music and State are the stored music code and option, and Seted_Delay is the delay,
        /// which also seeds DelayTextbox.
        /// </summary>
        public InstructPosWindow(int Seted_Number, int Mode_Code, int Music, int State, int Seted_Delay)
        {
            this.Mode = 0;
            this.InitializeComponent();
            this.Mode = Mode_Code;
            this.Music_State = State;
            this.Music_Bit = Music;
            this.Delay = Seted_Delay;
            this.DelayTextbox.Text = this.Delay.ToString();
            switch (State)
            {
                case 2:
                    this.Continue_RadioButton.IsChecked = false;
                    this.Stop_RadioButton.IsChecked = false;
                    // Clearing the button and then setting it forces an unchecked-to-checked
                    // change, so its Checked event fires even if it was already checked.
                    this.Music_RadioButton_L.IsChecked = false;
                    this.Music_RadioButton_L.IsChecked = true;
                    this.Music_Select_Text_Box_H.IsEnabled = true;
                    this.Music_Select_Text_Box_L.IsEnabled = true;
                    // The texts are written after the radio button is checked, which matters if a
                    // Checked handler resets the boxes, as Custom_Button_Checked does. The L box
                    // takes the high part and the H box the low part: Music 515 gives L = 2 and H
                    // = 3, and Accept rebuilds 2 * 256 + 3 = 515.
                    this.Music_Select_Text_Box_L.Text = (Music / 0x100).ToString();
                    this.Music_Select_Text_Box_H.Text = (Music % 0x100).ToString();
                    break;

                // State 3 leaves the radio buttons as they are and only disables the boxes. A
                // state other than 2, 3 or 4 changes no control here.
                case 3:
                    this.Music_Select_Text_Box_H.IsEnabled = false;
                    this.Music_Select_Text_Box_L.IsEnabled = false;
                    break;

                case 4:
                    this.Continue_RadioButton.IsChecked = false;
                    this.Music_RadioButton_L.IsChecked = false;
                    this.Stop_RadioButton.IsChecked = true;
                    this.Music_Select_Text_Box_H.IsEnabled = false;
                    this.Music_Select_Text_Box_L.IsEnabled = false;
                    break;
            }
            if (this.Mode == 2)
            {
            }
            else if (this.Mode == 3)
            {
                this.Instruct_ComboBox.Items.Clear();
                ComboBoxItem newItem = new ComboBoxItem();
                newItem.Content = "1. 左转";
                this.Instruct_ComboBox.Items.Add(newItem);
                ComboBoxItem item2 = new ComboBoxItem();
                item2.Content = "2. 前进";
                this.Instruct_ComboBox.Items.Add(item2);
                ComboBoxItem item3 = new ComboBoxItem();
                item3.Content = "3. 右转";
                this.Instruct_ComboBox.Items.Add(item3);
                ComboBoxItem item4 = new ComboBoxItem();
                item4.Content = "4. 舞蹈";
                this.Instruct_ComboBox.Items.Add(item4);
            }
            else if (this.Mode == 4)
            {
                this.Instruct_ComboBox.Items.Clear();
                ComboBoxItem item5 = new ComboBoxItem();
                item5.Content = "1. 前翻";
                this.Instruct_ComboBox.Items.Add(item5);
                ComboBoxItem item6 = new ComboBoxItem();
                item6.Content = "2. 后翻";
                this.Instruct_ComboBox.Items.Add(item6);
                ComboBoxItem item7 = new ComboBoxItem();
                item7.Content = "3. 前进一步";
                this.Instruct_ComboBox.Items.Add(item7);
                ComboBoxItem item8 = new ComboBoxItem();
                item8.Content = "4. 前进三步";
                this.Instruct_ComboBox.Items.Add(item8);
                ComboBoxItem item9 = new ComboBoxItem();
                item9.Content = "5. 连续前进";
                this.Instruct_ComboBox.Items.Add(item9);
            }
            // In modes 1, 2 and 4 the combo index itself is the action number, so number 2 selects
            // the third entry.
            if ((this.Mode == 1) || (this.Mode == 2) || (this.Mode == 4))
            {
                this.Instruct_ComboBox.SelectedIndex = Seted_Number;
            }
            else if (this.Mode == 3)
            {
                // Mode 3 stores the numbers 1, 2, 3 and 20 for its four entries. Number 20 maps to
                // index 3 and the others shift down by one, so number 2 selects index 1. Accept
                // applies the inverse mapping.
                if (Seted_Number == 20)
                {
                    this.Instruct_ComboBox.SelectedIndex = 3;
                }
                else
                {
                    this.Instruct_ComboBox.SelectedIndex = Seted_Number - 1;
                }
            }
        }

        /// <summary>
        /// Each InstructPos_N handler stores N directly, from 0 to 20 and then 200 to 202. The hex
        /// literals below are the same numbers: 0x10 = 16 up to 0x13 = 19, and 0xc9 = 201. These
        /// values survive Accept only when Mode is outside 1 to 4, because otherwise the combo
        /// selection replaces them.
        /// </summary>
        private void InstructPos_0_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0;
        }

        private void InstructPos_1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 1;
        }

        private void InstructPos_2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 2;
        }

        private void InstructPos_3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 3;
        }

        private void InstructPos_4_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 4;
        }

        private void InstructPos_5_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 5;
        }

        private void InstructPos_6_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 6;
        }

        private void InstructPos_7_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 7;
        }

        private void InstructPos_8_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 8;
        }

        private void InstructPos_9_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 9;
        }

        private void InstructPos_10_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 10;
        }

        private void InstructPos_11_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 11;
        }

        private void InstructPos_12_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 12;
        }

        private void InstructPos_13_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 13;
        }

        private void InstructPos_14_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 14;
        }

        private void InstructPos_15_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 15;
        }

        private void InstructPos_16_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0x10;
        }

        private void InstructPos_17_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0x11;
        }

        private void InstructPos_18_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0x12;
        }

        private void InstructPos_19_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0x13;
        }

        private void InstructPos_20_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 20;
        }

        private void InstructPos_200_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 200;
        }

        private void InstructPos_201_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0xc9;
        }

        private void InstructPos_202_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Instruct_Pos_Number = 0xca;
        }

        /// <summary>
        /// While no combo item is selected, this only shows a warning and leaves the dialog open,
        /// so it cannot be accepted without an action.
        /// </summary>
        private void Button_Accept_Clicked(object sender, RoutedEventArgs e)
        {
            if (this.Instruct_ComboBox.SelectedIndex != -1)
            {
                if ((this.Mode == 1) || (this.Mode == 2) || (this.Mode == 4))
                {
                    this.Instruct_Pos_Number = this.Instruct_ComboBox.SelectedIndex;
                }
                else if (this.Mode == 3)
                {
                    // Inverse of the mode-3 constructor mapping: index 3 becomes 20, and indexes 0
                    // to 2 become 1 to 3.
                    this.Instruct_Pos_Number = this.Instruct_ComboBox.SelectedIndex;
                    if (this.Instruct_Pos_Number == 3)
                    {
                        this.Instruct_Pos_Number = 20;
                    }
                    else
                    {
                        this.Instruct_Pos_Number++;
                    }
                }
                // Only the first checked option counts, tested in the order custom code, continue,
                // stop. With none checked, Music_State and Music_Bit keep the values they already
                // had.
                if (this.Music_RadioButton_L.IsChecked.GetValueOrDefault())
                {
                    this.Music_State = 2;
                    // If either box is empty, the code becomes 0 and a warning appears, and
                    // execution still goes on to the accept steps below.
                    if ((this.Music_Select_Text_Box_L.Text != "") && (this.Music_Select_Text_Box_H.Text != ""))
                    {
                        // The L box is the high part and the H box the low part: L = 1 and H = 10
                        // give 1 * 256 + 10 = 266.
                        this.Music_Bit = (int.Parse(this.Music_Select_Text_Box_L.Text) * 0x100) + int.Parse(this.Music_Select_Text_Box_H.Text);
                    }
                    else
                    {
                        this.Music_Bit = 0;
                        MessageBox.Show("Wrong Music Code!");
                    }
                }
                else if (this.Continue_RadioButton.IsChecked.GetValueOrDefault())
                {
                    this.Music_State = 3;
                    // Continue and stop each store a fixed code alongside their state.
                    this.Music_Bit = 0xfcfc;
                }
                else if (this.Stop_RadioButton.IsChecked.GetValueOrDefault())
                {
                    this.Music_State = 4;
                    this.Music_Bit = 0xfbfb;
                }
                // Cleared only after every result field is written, so a caller that sees false
                // reads a complete result.
                this.Is_Canceled = false;
                this.Close();
            }
            else
            {
                MessageBox.Show("请选择内置动作");
            }
        }

        /// <summary>
        /// Marks the dialog cancelled and closes. Result fields are not reset, so they may still
        /// hold values set by click handlers that already ran.
        /// </summary>
        private void Button_Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            this.Is_Canceled = true;
            this.Close();
        }

        /// <summary>
        /// Keeps the three music options exclusive by hand and empties both code boxes. A later
        /// switch back to the custom option starts from the "0" that Custom_Button_Checked writes.
        /// </summary>
        private void Continue_Button_Checked(object sender, RoutedEventArgs e)
        {
            this.Stop_RadioButton.IsChecked = false;
            this.Music_RadioButton_L.IsChecked = false;
            this.Music_Select_Text_Box_L.IsEnabled = false;
            this.Music_Select_Text_Box_H.IsEnabled = false;
            this.Music_Select_Text_Box_L.Text = "";
            this.Music_Select_Text_Box_H.Text = "";
        }

        private void Stop_Button_Checked(object sender, RoutedEventArgs e)
        {
            this.Continue_RadioButton.IsChecked = false;
            this.Music_RadioButton_L.IsChecked = false;
            this.Music_Select_Text_Box_L.IsEnabled = false;
            this.Music_Select_Text_Box_H.IsEnabled = false;
            this.Music_Select_Text_Box_L.Text = "";
            this.Music_Select_Text_Box_H.Text = "";
        }

        /// <summary>
        /// Enables both code boxes and seeds them with 0, so accepting without typing gives
        /// Music_Bit 0.
        /// </summary>
        private void Custom_Button_Checked(object sender, RoutedEventArgs e)
        {
            this.Continue_RadioButton.IsChecked = false;
            this.Stop_RadioButton.IsChecked = false;
            this.Music_Select_Text_Box_L.IsEnabled = true;
            this.Music_Select_Text_Box_H.IsEnabled = true;
            this.Music_Select_Text_Box_L.Text = "0";
            this.Music_Select_Text_Box_H.Text = "0";
        }

        /// <summary>
        /// Unchecks all three music options and enables only the H box, the low part of the code.
        /// The L box keeps its text but is disabled.
        /// </summary>
        private void Instruct_Button_Checked(object sender, RoutedEventArgs e)
        {
            this.Continue_RadioButton.IsChecked = false;
            this.Stop_RadioButton.IsChecked = false;
            this.Music_RadioButton_L.IsChecked = false;
            this.Music_Select_Text_Box_H.IsEnabled = true;
            this.Music_Select_Text_Box_L.IsEnabled = false;
        }

        /// <summary>
        /// Lets through only the top-row digit keys and Backspace; numeric-keypad digits, Delete,
        /// arrow keys and Tab are swallowed.
        /// </summary>
        private void DelayTextbox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((((e.Key != System.Windows.Input.Key.D0) && (e.Key != System.Windows.Input.Key.D1)) && ((e.Key != System.Windows.Input.Key.D2) && (e.Key != System.Windows.Input.Key.D3))) && (((e.Key != System.Windows.Input.Key.D4) && (e.Key != System.Windows.Input.Key.D5)) && ((e.Key != System.Windows.Input.Key.D6) && (e.Key != System.Windows.Input.Key.D7))) && (((e.Key != System.Windows.Input.Key.D8) && (e.Key != System.Windows.Input.Key.D9)) && (e.Key != System.Windows.Input.Key.Back)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps Delay in step with the box and within 100. TryParse writes straight into Delay, so
        /// a failed parse leaves Delay at 0, and "250" becomes Delay 100 with the box reset to
        /// "100". An emptied box becomes "0" instead of staying blank.
        /// </summary>
        private void DelayTextbox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (DelayTextbox.Text != string.Empty)
            {
                // Only keystrokes are filtered, so pasted text that is not a number becomes 0.
                if (!int.TryParse(DelayTextbox.Text, out this.Delay))
                {
                    this.DelayTextbox.Text = "0";
                }
                if (this.Delay > 100)
                {
                    this.Delay = 100;
                    this.DelayTextbox.Text = "100";
                }

            }
            else
            {
                this.Delay = 0;
                this.DelayTextbox.Text = "0";
            }
        }

        /// <summary>
        /// Clamps the L box to 0 to 255 by rewriting its text. A failed parse leaves result at 0,
        /// so neither clamp fires and the box is only emptied.
        /// </summary>
        private void Custom_Text_Input(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            int result = 0;
            if (!int.TryParse(this.Music_Select_Text_Box_L.Text,out result))
            {
                this.Music_Select_Text_Box_L.Text = "";
            }
            if (result > 0xff)
            {
                this.Music_Select_Text_Box_L.Text = "255";
            }
            if (result < 0)
            {
                this.Music_Select_Text_Box_L.Text = "0";
            }
        }

        /// <summary>
        /// Applies the same clamping to the H box, but with an upper bound of 250 instead of 255.
        /// Typing 300 turns into "250", so the low part of Music_Bit built by Accept stays at most
        /// 250.
        /// </summary>
        private void Instruct_Text_Input(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            int result = 0;
            if (!int.TryParse(this.Music_Select_Text_Box_H.Text, out result))
            {
                this.Music_Select_Text_Box_H.Text = "";
            }
            if (result > 250)
            {
                this.Music_Select_Text_Box_H.Text = "250";
            }
            if (result < 0)
            {
                this.Music_Select_Text_Box_H.Text = "0";
            }
        }
    }
}
