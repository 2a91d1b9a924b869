/*
 * Turns a cursor offset into a new value for whichever slider the current MovingModel string
 * selects, and saves and restores the diffuse brushes of the 3D model parts. MoveModel subtracts
 * the offset from the chosen slider's current value (it adds it in one case) and clamps the result
 * to that case's range, so each call moves a slider relative to where it already is.
 * Save_All_Brushes records one brush per child of RootGeometryContainer into Model_Brush in child
 * order. Reset_All_Brushes later writes those brushes back by the same index and then gives every
 * listed label one gray foreground. Saving must therefore happen before resetting, while the
 * container still holds the same children in the same order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    /// <summary>
    /// 用户界面中互动的控件。
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        #region MouseClick

        /// <summary>
        /// Applies one cursor offset to the slider picked by MovingModel: the new value is the
        /// slider's current value minus CursorPos, kept inside the range for that case. The
        /// branches below fix which slider each string drives, so read each branch rather than
        /// relying on the string, e.g. "BottomLeft" drives LeftThighSlider. When MovingModel
        /// matches no branch, or is null, no slider changes.
        /// </summary>
        private void MoveModel(int CursorPos)
        {
            if (MovingModel == "BottomLeft")
            {
                // CursorPos is widened from int to double so the arithmetic matches the slider's
                // double Value.
                double newpos = CursorPos;
                double oldpos = LeftThighSlider.Value;
                // The same in-range test repeats in every branch. With the 0 to 250 range, an old
                // value of 120 and a CursorPos of 30 give 90, which is kept. A CursorPos of -200
                // gives 320, which falls through to the else branch.
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    LeftThighSlider.Value = oldpos - newpos;
                }
                else
                {
                    // Exactly one of these two checks is true here, because the else is reached
                    // only when the result lies outside the range. An old value of 120 with a
                    // CursorPos of -200 gives 320 and pins the slider at 250, while a CursorPos of
                    // 200 gives -80 and pins it at 0.
                    if (oldpos - newpos > 250)
                        LeftThighSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        LeftThighSlider.Value = 0;
                }
            }
            else if (MovingModel == "ThighLeft")
            {
                double newpos = CursorPos;
                double oldpos = LeftLegSlider.Value;

                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    LeftLegSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        LeftLegSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        LeftLegSlider.Value = 0;
                }
            }
            else if (MovingModel == "LegLeft")
            {
                double newpos = CursorPos;
                double oldpos = LeftAnkleSlider.Value;

                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    LeftAnkleSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        LeftAnkleSlider.Value = 250;

                    if (oldpos - newpos < 0)
                        LeftAnkleSlider.Value = 0;
                }
            }
            else if (MovingModel == "AnkelLeft")
            {
                // From here the strings drive the right-side and upper sliders. "AnkelLeft" sets
                // RightThighSlider, and each later branch drives the slider named in its own body.
                double newpos = CursorPos;
                double oldpos = RightThighSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightThighSlider.Value =  oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightThighSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightThighSlider.Value = 0;
                }
            }
            else if (MovingModel == "FootLeft")
            {
                double newpos = CursorPos;
                double oldpos = RightLegSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightLegSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightLegSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightLegSlider.Value = 0;
                }
            }
            else if (MovingModel == "BottomRight")
            {
                double newpos = CursorPos;
                double oldpos = RightAnkleSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightAnkleSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightAnkleSlider.Value = 250;

                    if (oldpos - newpos < 0)
                        RightAnkleSlider.Value = 0;
                }
            }
            else if (MovingModel == "ThighRight")
            {
                double newpos = CursorPos;
                double oldpos = LeftArmSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    LeftArmSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        LeftArmSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        LeftArmSlider.Value = 0;
                }
            }
            else if (MovingModel == "LegRight")
            {
                double newpos = CursorPos;
                double oldpos = RightArmSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightArmSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightArmSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightArmSlider.Value = 0;
                }
            }
            else if (MovingModel == "AnkelRight")
            {
                double newpos = CursorPos;
                double oldpos = LeftBottomSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    LeftBottomSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        LeftBottomSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        LeftBottomSlider.Value = 0;
                }
            }
            else if (MovingModel == "FootRight")
            {
                double newpos = CursorPos;
                double oldpos = LeftFootSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 00)
                {
                    LeftFootSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        LeftFootSlider.Value = 250;

                    if (oldpos - newpos < 0)
                        LeftFootSlider.Value = 0;
                }
            }
            else if (MovingModel == "ShoulderLeft")
            {
                double newpos = CursorPos;
                double oldpos = RightBottomSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightBottomSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightBottomSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightBottomSlider.Value = 0;
                }
            }
            else if (MovingModel == "ArmLeft")
            {
                double newpos = CursorPos;
                double oldpos = RightFootSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightFootSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightFootSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightFootSlider.Value = 0;
                }
            }
            else if (MovingModel == "ElbowLeft")
            {
                double newpos = CursorPos;
                double oldpos = BackArmLeftSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    BackArmLeftSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        BackArmLeftSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        BackArmLeftSlider.Value = 0;
                }
            }
            else if (MovingModel == "HandLeft")
            {
                double newpos = CursorPos;
                double oldpos = LeftHandSlider.Value;
                // This branch adds the offset instead of subtracting it, so the same cursor
                // movement moves LeftHandSlider the other way. An old value of 100 with a
                // CursorPos of 30 gives 130, not 70. The 0 to 250 clamp is applied to the sum.
                if (oldpos + newpos <= 250 && oldpos + newpos >= 0)
                {
                    LeftHandSlider.Value = oldpos + newpos;
                }
                else
                {
                    if (oldpos + newpos > 250)
                        LeftHandSlider.Value = 250;
                    if (oldpos + newpos < 0)
                        LeftHandSlider.Value = 0;
                }
            }
            else if (MovingModel == "ShoulderRight")
            {
                double newpos = CursorPos;
                double oldpos = BackArmRightSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    BackArmRightSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        BackArmRightSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        BackArmRightSlider.Value = 0;
                }
            }
            else if (MovingModel == "ArmRight")
            {
                double newpos = CursorPos;
                double oldpos = RightHandSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    RightHandSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        RightHandSlider.Value = 250;
                    if (oldpos - newpos < 0)
                        RightHandSlider.Value = 0;
                }
            }
            else if (MovingModel == "ElbowRight")
            {
                double newpos = CursorPos;
                // HeadSlider is driven by the "ElbowRight" string and keeps the same
                // subtract-and-clamp rule with the 0 to 250 range.
                double oldpos = HeadSlider.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    HeadSlider.Value = oldpos - newpos;
                        }
                        else
                        {
                    if (oldpos - newpos > 250)
                        HeadSlider.Value = 250;
                            if (oldpos - newpos < 0)
                        HeadSlider.Value = 0;
                    }
            }
            else if (MovingModel == "HandRight")
            {
                double newpos = CursorPos;
                // The Extra_Adaptor_Slider17 to 19 cases, reached by "HandRight", "Chest00" and
                // "Chest01", use the same 0 to 250 range as the joint sliders.
                double oldpos = Extra_Adaptor_Slider17.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    Extra_Adaptor_Slider17.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        Extra_Adaptor_Slider17.Value = 250;
                    if (oldpos - newpos < 0)
                        Extra_Adaptor_Slider17.Value = 0;
                }
            }
            else if (MovingModel == "Chest00")
            {
                double newpos = CursorPos;
                double oldpos = Extra_Adaptor_Slider18.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    Extra_Adaptor_Slider18.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        Extra_Adaptor_Slider18.Value = 250;
                    if (oldpos - newpos < 0)
                        Extra_Adaptor_Slider18.Value = 0;
                }
            }
            else if (MovingModel == "Chest01")
            {
                double newpos = CursorPos;
                double oldpos = Extra_Adaptor_Slider19.Value;
                if (oldpos - newpos <= 250 && oldpos - newpos >= 0)
                {
                    Extra_Adaptor_Slider19.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 250)
                        Extra_Adaptor_Slider19.Value = 250;
                    if (oldpos - newpos < 0)
                        Extra_Adaptor_Slider19.Value = 0;
                }
            }
            else if (MovingModel == "TireLeft")
            {
                double newpos = CursorPos;
                double oldpos = Extra_Adaptor_Slider20.Value;
                // Both tire cases use a range centered on zero, from -100 to 100, so the result
                // may go negative. An old value of 0 with a CursorPos of 40 gives -40, which is
                // kept, while a CursorPos of 150 gives -150 and pins the slider at -100.
                if (oldpos - newpos <= 100 && oldpos - newpos >= -100)
                {
                    Extra_Adaptor_Slider20.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 100)
                        Extra_Adaptor_Slider20.Value = 100;
                    if (oldpos - newpos < -100)
                        Extra_Adaptor_Slider20.Value = -100;
                }
            }
            else if (MovingModel == "TireRight")
            {
                double newpos = CursorPos;
                double oldpos = Extra_Adaptor_Slider21.Value;
                if (oldpos - newpos <= 100 && oldpos - newpos >= -100)
                {
                    Extra_Adaptor_Slider21.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 100)
                        Extra_Adaptor_Slider21.Value = 100;
                    if (oldpos - newpos < -100)
                        Extra_Adaptor_Slider21.Value = -100;
                }
            }
            else if (MovingModel == "Time")
            {
                double newpos = CursorPos;
                double oldpos = TimeSlider.Value;
                // Time is limited to 0 to 100, a lower ceiling than the 250 used for the joint
                // sliders.
                if (oldpos - newpos <= 100 && oldpos - newpos >= 0)
                {
                    TimeSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 100)
                        TimeSlider.Value = 100;
                    if (oldpos - newpos < 0)
                        TimeSlider.Value = 0;
                }
            }
            else if (MovingModel == "Speed")
            {
                double newpos = CursorPos;
                double oldpos = SpeedSlider.Value;
                // Speed has a lower bound of 1 rather than 0, so this method never sets it to
                // zero. An old value of 5 with a CursorPos of 10 gives -5, which pins the slider
                // at 1.
                if (oldpos - newpos <= 100 && oldpos - newpos >= 1)
                {
                    SpeedSlider.Value = oldpos - newpos;
                }
                else
                {
                    if (oldpos - newpos > 100)
                        SpeedSlider.Value = 100;
                    if (oldpos - newpos < 1)
                        SpeedSlider.Value = 1;
                }
            }


        }
        #endregion

        #region Reorganize Brushes

        /// <summary>
        /// Appends the brush of each model part to Model_Brush in the order of
        /// RootGeometryContainer.Children, so entry i belongs to child i. It expects every child to
        /// be a ModelVisual3D holding a GeometryModel3D with a DiffuseMaterial; any other child
        /// leaves a null after an as cast, and the next member access throws. Nothing is cleared
        /// first, so a second call appends a second set after the first. Reset_All_Brushes indexes
        /// from 0 and so keeps using the first set.
        /// </summary>
        private void Save_All_Brushes()
        {
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D mv3d = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D gm3d = mv3d.Content as GeometryModel3D;
                DiffuseMaterial dm = gm3d.Material as DiffuseMaterial;
                Model_Brush.Add(dm.Brush);
            }
        }


        /// <summary>
        /// Writes the saved brushes back to the model parts by index and then resets the label
        /// colors. It relies on Save_All_Brushes having run while the container held the same
        /// children in the same order. Model_Brush must hold an entry for every child index; a
        /// missing entry fails partway through, after the earlier parts have already been restored.
        /// </summary>
        private void Reset_All_Brushes()
        {
            // With nothing saved, the method returns at once. The labels also keep their current
            // colors, because Reset_All_Textblock is skipped as well.
            if (Model_Brush.Count == 0)
                return;
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D mv3d = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D gm3d = mv3d.Content as GeometryModel3D;
                DiffuseMaterial dm = gm3d.Material as DiffuseMaterial;
                // Assigning the saved brush replaces whatever brush was set on that part's
                // material since saving.
                dm.Brush = Model_Brush[i];
            }
            Reset_All_Textblock();
        }

        /// <summary>
        /// Sets the foreground of each listed label, including the extra adaptor, speed and delay
        /// labels, to one brush made from a hex color string. Whatever foreground each label had
        /// before is replaced.
        /// </summary>
        private void Reset_All_Textblock()
        {
            // A new converter and brush are built on each call, and every label below receives
            // that same brush instance.
            BrushConverter brushConverter = new BrushConverter();
            // The string is parsed as an ARGB hex color. The cast to Brush holds because
            // BrushConverter yields a SolidColorBrush for a valid color string.
            Brush brush_Gray = (Brush)brushConverter.ConvertFromString("#FFD2CFCF");

            Head_TextBlock.Foreground = brush_Gray;
            RightShoulder_TextBlock.Foreground = brush_Gray;
            RightUpperArm_TextBlock.Foreground = brush_Gray;
            RightHand_TextBlock.Foreground = brush_Gray;
            LeftShoulder_TextBlock.Foreground = brush_Gray;
            LeftUpperArm_TextBlock.Foreground = brush_Gray;
            LeftHand_TextBlock.Foreground = brush_Gray;

            RightBottom_TextBlock.Foreground = brush_Gray;
            RightThigh_TextBlock.Foreground = brush_Gray;
            RightLeg_TextBlock.Foreground = brush_Gray;
            RightAnkel_TextBlock.Foreground = brush_Gray;
            RightFoot_TextBlock.Foreground = brush_Gray;
            LeftBottom_TextBlock.Foreground = brush_Gray;
            LeftThigh_TextBlock.Foreground = brush_Gray;
            LeftLeg_TextBlock.Foreground = brush_Gray;
            LeftAnkel_TextBlock.Foreground = brush_Gray;
            LeftFoot_TextBlock.Foreground = brush_Gray;

            Extra_Adaptor17.Foreground = brush_Gray;
            Extra_Adaptor18.Foreground = brush_Gray;
            Extra_Adaptor19.Foreground = brush_Gray;
            Extra_Adaptor20.Foreground = brush_Gray;
            Extra_Adaptor21.Foreground = brush_Gray;
            Extra_Adaptor22.Foreground = brush_Gray;
            Extra_Adaptor23.Foreground = brush_Gray;

            Speed_TextBlock.Foreground = brush_Gray;
            Delay_TextBlock.Foreground = brush_Gray;
        }
        #endregion
    }
}
