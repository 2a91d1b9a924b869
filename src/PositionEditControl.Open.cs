/*
 * Prepares the position editor for a session in one of four ways: a built-in default pose with no
 * device, a caller-supplied pose with no device, a caller-supplied pose bound to a HidStream, or a
 * free mode where only some sliders can move. Each entry point copies a proof pose into
 * Proof_Positions and pushes 24 position values into the 24 sliders. The three open overloads also
 * build the Adaptor_Positions frame, which has a fixed two-byte header, the positions as bytes at
 * indices 2 to 25 and one trailing byte at 26. All four entry points replace Last_Block, call
 * Reset_All_Brushes and clear MovingModel, while close only clears Is_Conntinue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using HidSharp;

namespace WPFPriviRel
{
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Only Is_Conntinue is cleared; iStream, the flags and all slider values stay as the last
        /// open call left them.
        /// </summary>
        public void close()
        {
            Is_Conntinue = false;
        }

        /// <summary>
        /// Loads the built-in default pose, so no arguments are needed. Proof_Positions must hold
        /// at least 24 entries and Adaptor_Positions at least 27.
        /// </summary>
        public void open()
        {
            // Raised before any slider is assigned, so it is already true while the slider values
            // below change.
            Is_Initializing = true;
            // Fixed default angles for indices 0 to 19, then zero for index 20.
            Proof_Positions[0] = 125.0;
            Proof_Positions[1] = 125.0;
            Proof_Positions[2] = 215.0;
            Proof_Positions[3] = 145.0;
            Proof_Positions[4] = 125.0;
            Proof_Positions[5] = 125.0;
            Proof_Positions[6] = 125.0;
            Proof_Positions[7] = 35.0;
            Proof_Positions[8] = 105.0;
            Proof_Positions[9] = 125.0;
            Proof_Positions[10] = 195.0;
            Proof_Positions[11] = 150.0;
            Proof_Positions[12] = 125.0;
            Proof_Positions[13] = 165.0;
            Proof_Positions[14] = 55.0;
            Proof_Positions[15] = 100.0;
            Proof_Positions[16] = 125.0;
            Proof_Positions[17] = 85.0;
            Proof_Positions[18] = 210.0;
            Proof_Positions[19] = 180.0;
            Proof_Positions[20] = 0.0;

            // The loop covers indices 21, 22 and 23, so together with index 20 the last four
            // default entries are all zero.
            for (int i = 0; i < 3; i++)
                Proof_Positions[21 + i] = 0.0;

            // Frame layout used by all three open overloads: two fixed header bytes, 24 position
            // bytes at indices 2 to 25, and one trailing byte at 26.
            Adaptor_Positions[0] = 27;
            Adaptor_Positions[1] = 1;

            // Each proof value is truncated to a byte and shifted by two. For example,
            // Proof_Positions[7] = 35.0 becomes Adaptor_Positions[9] = 35.
            for (int i = 0; i < 24; i++)
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];

            // This overload writes 40 here, while the two overloads that take a pose write 50.
            Adaptor_Positions[26] = 40;
            // Slider i shows Proof_Positions[i], in the same order as frame byte i + 2.
            LeftThighSlider.Value = Proof_Positions[0];
            LeftLegSlider.Value = Proof_Positions[1];
            LeftAnkleSlider.Value = Proof_Positions[2];
            RightThighSlider.Value = Proof_Positions[3];
            RightLegSlider.Value = Proof_Positions[4];
            RightAnkleSlider.Value = Proof_Positions[5];
            LeftArmSlider.Value = Proof_Positions[6];
            RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];
            LeftFootSlider.Value = Proof_Positions[9];
            RightBottomSlider.Value = Proof_Positions[10];
            RightFootSlider.Value = Proof_Positions[11];
            BackArmLeftSlider.Value = Proof_Positions[12];
            LeftHandSlider.Value = Proof_Positions[13];
            BackArmRightSlider.Value = Proof_Positions[14];
            RightHandSlider.Value = Proof_Positions[15];
            HeadSlider.Value = Proof_Positions[16];
            Extra_Adaptor_Slider17.Value = Proof_Positions[17];
            Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];
            Extra_Adaptor_Slider20.Value = Proof_Positions[20];
            Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];
            Extra_Adaptor_Slider23.Value = Proof_Positions[23];
            // These speed and delay defaults are the same ones openFreeMode uses.
            SpeedSlider.Value = 30.0;
            TimeSlider.Value = 0.0;

            // A new, detached TextBlock replaces whatever Last_Block held from an earlier session.
            Last_Block = new TextBlock();

            // Continue is the default music choice here; the music text boxes keep their previous
            // text.
            Continue_RadioButton.IsChecked = true;
            Reset_All_Brushes();

            // Both device-less overloads leave stopping true; only the HidStream overload sets it
            // false.
            stopping = true;
            MovingModel = "";
        }

        /// <summary>
        /// Loads a caller-supplied pose without a device. Positions needs at least 24 entries.
        /// _proofpositions must not be longer than Proof_Positions, or CopyTo throws
        /// ArgumentException, and a null array throws.
        /// </summary>
        public void open(double[] Positions, double[] _proofpositions, int Speed_Value, int Delay_Value, int State, int Number)
        {
            // The elements are copied, not the reference, so later edits to the caller's array do
            // not reach Proof_Positions. Here the sliders and the frame come from Positions, not
            // from the proof values.
            _proofpositions.CopyTo(Proof_Positions, 0);
            // Is_Connected is cleared but iStream is not touched, so a stream from an earlier
            // connected open stays referenced.
            Is_To_Write = false;
            Is_Connected = false;
            Is_Initializing = true;
            Is_Need_Move_Model = true;
            Adaptor_Positions[0] = 27;
            Adaptor_Positions[1] = 1;

            // Bytes come from Positions and fractions are truncated. For example, 215.9 becomes
            // 215.
            for (int i = 0; i < 24; i++)
                Adaptor_Positions[i + 2] = (byte)Positions[i];

            Adaptor_Positions[26] = 50;
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            // The int arguments widen to the sliders' double values without loss.
            SpeedSlider.Value = Speed_Value;
            TimeSlider.Value = Delay_Value;

            Last_Block = new TextBlock();

            Reset_All_Brushes();

            // The raw state and number are stored even when State is outside 1 to 4 and the switch
            // below changes nothing.
            Music_State = State;
            Music_Bit = Number;

            // State 1 and any value outside 1 to 4 leave the music controls as they were. State 2
            // splits Number into low and high parts: 300 gives L = 300 % 256 = 44 and H = 300 /
            // 256 = 1. States 3 and 4 pick a radio button and empty both boxes without disabling
            // them.
            switch (State)
            {
                case 1:
                    break;
                case 2:
                    Music_RadioButton_L.IsChecked = true;
                    Music_Select_Text_Box_L.IsEnabled = true;
                    Music_Select_Text_Box_L.Text = (Number % 256).ToString();
                    Music_Select_Text_Box_H.IsEnabled = true;
                    Music_Select_Text_Box_H.Text = (Number / 256).ToString();
                    break;
                case 3:
                    Continue_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
                case 4:
                    Stop_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
            }

            stopping = true;
            MovingModel = "";
        }

        /// <summary>
        /// Loads a pose together with an open HidStream. It differs from the device-less overload
        /// in four ways: it sets Is_Conntinue, fills the _defauts frame, raises Is_Initializing
        /// only after the sliders are assigned, and leaves stopping false. Need_Change_Position is
        /// not read anywhere in this method.
        /// </summary>
        public void open(HidStream CurrentStream, double[] Positions, bool Need_Change_Position, double[] _proofpositions, int Speed_Value, int Delay_Value, int State, int Number)
        {
            Is_To_Write = false;
            // Both flags are set before any slider changes, so they already hold their connected
            // values during those changes.
            Is_Connected = true;
            Is_Conntinue = true;
            // Same length rule as the other overload: a _proofpositions longer than
            // Proof_Positions makes CopyTo throw before any slider is set.
            _proofpositions.CopyTo(Proof_Positions, 0);
            Adaptor_Positions[0] = 27;
            Adaptor_Positions[1] = 1;

            for (int i = 0; i < 24; i++)
                Adaptor_Positions[i + 2] = (byte)Positions[i];

            Adaptor_Positions[26] = 50;
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            SpeedSlider.Value = Speed_Value;
            TimeSlider.Value = Delay_Value;
            // The same HidStream object the caller holds is kept by reference.
            iStream = CurrentStream;
            // _defauts gets its own two-byte header and then the same 24 truncated positions at
            // indices 2 to 25. Nothing is written at index 26, unlike Adaptor_Positions.
            _defauts[0] = 0xfd;
            _defauts[1] = 8;

            for (int i = 0; i < 24; i++)
                _defauts[i + 2] = (byte)Positions[i];

            Last_Block = new TextBlock();

            Reset_All_Brushes();
            // In this overload the flag is raised only after all slider values are assigned, so
            // during those changes it still holds its previous value.
            Is_Initializing = true;
            Is_Need_Move_Model = true;
            // The same state handling as the device-less overload follows, with the same 44 and 1
            // split for Number 300.
            Music_State = State;
            Music_Bit = Number;

            switch (State)
            {
                case 1:
                    break;
                case 2:
                    Music_RadioButton_L.IsChecked = true;
                    Music_Select_Text_Box_L.IsEnabled = true;
                    Music_Select_Text_Box_L.Text = (Number % 256).ToString();
                    Music_Select_Text_Box_H.IsEnabled = true;
                    Music_Select_Text_Box_H.Text = (Number / 256).ToString();
                    break;
                case 3:
                    Continue_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
                case 4:
                    Stop_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
            }

            // This is the only overload that ends with stopping false.
            stopping = false;
            MovingModel = "";
        }

        /// <summary>
        /// Enters free mode. It fills Proof_Positions and the sliders, but it does not touch
        /// Adaptor_Positions, _defauts, Is_Connected, Is_Conntinue or the music state fields. Both
        /// arrays have the same length rules as the open overloads.
        /// </summary>
        public void openFreeMode(HidStream CurrentStream, double[] Positions, double[] _proofpositions)
        {
            // Raised first, so it is already true during all the slider, lock and radio changes
            // below.
            Is_Initializing = true;
            _proofpositions.CopyTo(Proof_Positions, 0);
            iStream = CurrentStream;
            Is_Need_Move_Model = true;
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            // All 24 sliders get the same fixed width of 200.
            LeftThighSlider.Width = 200.0;
            LeftLegSlider.Width = 200.0;
            LeftAnkleSlider.Width = 200.0;
            RightThighSlider.Width = 200.0;
            RightLegSlider.Width = 200.0;
            RightAnkleSlider.Width = 200.0;
            LeftArmSlider.Width = 200.0;
            RightArmSlider.Width = 200.0;
            LeftBottomSlider.Width = 200.0;
            LeftFootSlider.Width = 200.0;
            RightBottomSlider.Width = 200.0;
            RightFootSlider.Width = 200.0;
            BackArmLeftSlider.Width = 200.0;
            LeftHandSlider.Width = 200.0;
            BackArmRightSlider.Width = 200.0;
            RightHandSlider.Width = 200.0;
            HeadSlider.Width = 200.0;
            Extra_Adaptor_Slider17.Width = 200.0;
            Extra_Adaptor_Slider18.Width = 200.0;
            Extra_Adaptor_Slider19.Width = 200.0;
            Extra_Adaptor_Slider20.Width = 200.0;
            Extra_Adaptor_Slider21.Width = 200.0;
            Extra_Adaptor_Slider22.Width = 200.0;
            Extra_Adaptor_Slider23.Width = 200.0;
            // Lock0 to Lock19 are shown and unchecked. Lock20 and Lock21 are checked, but their
            // visibility is not set here.
            Lock0.Visibility = Visibility.Visible;
            Lock1.Visibility = Visibility.Visible;
            Lock2.Visibility = Visibility.Visible;
            Lock3.Visibility = Visibility.Visible;
            Lock4.Visibility = Visibility.Visible;
            Lock5.Visibility = Visibility.Visible;
            Lock6.Visibility = Visibility.Visible;
            Lock7.Visibility = Visibility.Visible;
            Lock8.Visibility = Visibility.Visible;
            Lock9.Visibility = Visibility.Visible;
            Lock10.Visibility = Visibility.Visible;
            Lock11.Visibility = Visibility.Visible;
            Lock12.Visibility = Visibility.Visible;
            Lock13.Visibility = Visibility.Visible;
            Lock14.Visibility = Visibility.Visible;
            Lock15.Visibility = Visibility.Visible;
            Lock16.Visibility = Visibility.Visible;
            Lock17.Visibility = Visibility.Visible;
            Lock18.Visibility = Visibility.Visible;
            Lock19.Visibility = Visibility.Visible;
            Lock0.IsChecked = false;
            Lock1.IsChecked = false;
            Lock2.IsChecked = false;
            Lock3.IsChecked = false;
            Lock4.IsChecked = false;
            Lock5.IsChecked = false;
            Lock6.IsChecked = false;
            Lock7.IsChecked = false;
            Lock8.IsChecked = false;
            Lock9.IsChecked = false;
            Lock10.IsChecked = false;
            Lock11.IsChecked = false;
            Lock12.IsChecked = false;
            Lock13.IsChecked = false;
            Lock14.IsChecked = false;
            Lock15.IsChecked = false;
            Lock16.IsChecked = false;
            Lock17.IsChecked = false;
            Lock18.IsChecked = false;
            Lock19.IsChecked = false;
            Lock20.IsChecked = true;
            Lock21.IsChecked = true;
            // Every slider is disabled except indices 20 and 21, whose matching Lock20 and Lock21
            // are the two checked above.
            LeftThighSlider.IsEnabled = false;
            LeftLegSlider.IsEnabled = false;
            LeftAnkleSlider.IsEnabled = false;
            RightThighSlider.IsEnabled = false;
            RightLegSlider.IsEnabled = false;
            RightAnkleSlider.IsEnabled = false;
            LeftArmSlider.IsEnabled = false;
            RightArmSlider.IsEnabled = false;
            LeftBottomSlider.IsEnabled = false;
            LeftFootSlider.IsEnabled = false;
            RightBottomSlider.IsEnabled = false;
            RightFootSlider.IsEnabled = false;
            BackArmLeftSlider.IsEnabled = false;
            LeftHandSlider.IsEnabled = false;
            BackArmRightSlider.IsEnabled = false;
            RightHandSlider.IsEnabled = false;
            HeadSlider.IsEnabled = false;
            Extra_Adaptor_Slider17.IsEnabled = false;
            Extra_Adaptor_Slider18.IsEnabled = false;
            Extra_Adaptor_Slider19.IsEnabled = false;
            Extra_Adaptor_Slider20.IsEnabled = true;
            Extra_Adaptor_Slider21.IsEnabled = true;
            Extra_Adaptor_Slider22.IsEnabled = false;
            Extra_Adaptor_Slider23.IsEnabled = false;
            // The edit button panel is hidden and the free-mode panel shown. None of the open
            // overloads in this file reverses these two settings or resets Is_Free_Mode.
            EditButtonsGrid.Visibility = Visibility.Hidden;
            FreeButtonsGrid.Visibility = Visibility.Visible;
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
            // These speed and delay defaults are the same ones the parameterless open uses.
            SpeedSlider.Value = 30.0;
            TimeSlider.Value = 0.0;

            Last_Block = new TextBlock();

            Continue_RadioButton.IsChecked = true;
            Reset_All_Brushes();

            // The free-mode flag and FreeCmd = 1 are set last, after every slider and lock already
            // has its free-mode state.
            Is_Free_Mode = true;
            FreeCmd = 1;
            MovingModel = "";
        }
    }
}
