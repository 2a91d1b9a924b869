/*
 * Drives a pose editor: MoveModel turns cursor movement into a clamped change on the ScrollBar
 * picked by the MovingModel string, going through MoveSlider. Reset_All_Textblock gives every part
 * label one shared foreground brush. Save_All_Brushes records each 3D part's diffuse brush in
 * child order, and Reset_All_Brushes writes them back by that same index, so saving must come
 * first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Effects;
namespace WPFPriviRel
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        private void MoveModel(int CursorPos)
        {
            // Most cases subtract the cursor offset and HandLeft adds it. Any MovingModel value
            // that matches no case leaves every slider unchanged.
            double offset = CursorPos;
            switch (MovingModel)
            {
                case "BottomLeft": MoveSlider(LeftThighSlider, -offset, 0d, 250d); break;
                case "ThighLeft": MoveSlider(LeftLegSlider, -offset, 0d, 250d); break;
                case "LegLeft": MoveSlider(LeftAnkleSlider, -offset, 0d, 250d); break;
                case "AnkelLeft": MoveSlider(RightThighSlider, -offset, 0d, 250d); break;
                case "FootLeft": MoveSlider(RightLegSlider, -offset, 0d, 250d); break;
                case "BottomRight": MoveSlider(RightAnkleSlider, -offset, 0d, 250d); break;
                case "ThighRight": MoveSlider(LeftArmSlider, -offset, 0d, 250d); break;
                case "LegRight": MoveSlider(RightArmSlider, -offset, 0d, 250d); break;
                case "AnkelRight": MoveSlider(LeftBottomSlider, -offset, 0d, 250d); break;
                case "FootRight": MoveSlider(LeftFootSlider, -offset, 0d, 250d); break;
                case "ShoulderLeft": MoveSlider(RightBottomSlider, -offset, 0d, 250d); break;
                case "ArmLeft": MoveSlider(RightFootSlider, -offset, 0d, 250d); break;
                case "ElbowLeft": MoveSlider(BackArmLeftSlider, -offset, 0d, 250d); break;
                case "HandLeft": MoveSlider(LeftHandSlider, offset, 0d, 250d); break;
                case "ShoulderRight": MoveSlider(BackArmRightSlider, -offset, 0d, 250d); break;
                case "ArmRight": MoveSlider(RightHandSlider, -offset, 0d, 250d); break;
                case "ElbowRight": MoveSlider(HeadSlider, -offset, 0d, 250d); break;
                case "HandRight": MoveSlider(Extra_Adaptor_Slider17, -offset, 0d, 250d); break;
                case "Chest00": MoveSlider(Extra_Adaptor_Slider18, -offset, 0d, 250d); break;
                case "Chest01": MoveSlider(Extra_Adaptor_Slider19, -offset, 0d, 250d); break;
                // The two Tire cases clamp to -100..100. Every other case clamps to 0..250.
                case "TireLeft": MoveSlider(Extra_Adaptor_Slider20, -offset, -100d, 100d); break;
                case "TireRight": MoveSlider(Extra_Adaptor_Slider21, -offset, -100d, 100d); break;
            }
        }

        /// <summary>
        /// Applies delta to the slider and clamps the result to [min, max]. For example, value 240
        /// with delta 20 gives 260, which is above 250, so the value is set to 250. Value 10 with
        /// delta -30 gives -20, which is set to min.
        /// </summary>
        private static void MoveSlider(ScrollBar slider, double delta, double min, double max)
        {
            double target = slider.Value + delta;
            if (target <= max && target >= min)
            {
                slider.Value = target;
            }
            else if (target > max)
            {
                slider.Value = max;
            }
            else if (target < min)
            {
                slider.Value = min;
            }
        }

        private void Reset_All_Textblock()
        {
            // The color string is parsed once, and the resulting brush instance is shared by all
            // the labels below.
            BrushConverter converter = new BrushConverter();
            Brush brush = (Brush)converter.ConvertFromString("#FFD2CFCF");
            Head_TextBlock.Foreground = brush;
            RightShoulder_TextBlock.Foreground = brush;
            RightUpperArm_TextBlock.Foreground = brush;
            RightHand_TextBlock.Foreground = brush;
            LeftShoulder_TextBlock.Foreground = brush;
            LeftUpperArm_TextBlock.Foreground = brush;
            LeftHand_TextBlock.Foreground = brush;
            RightBottom_TextBlock.Foreground = brush;
            RightThigh_TextBlock.Foreground = brush;
            RightLeg_TextBlock.Foreground = brush;
            RightAnkel_TextBlock.Foreground = brush;
            RightFoot_TextBlock.Foreground = brush;
            LeftBottom_TextBlock.Foreground = brush;
            LeftThigh_TextBlock.Foreground = brush;
            LeftLeg_TextBlock.Foreground = brush;
            LeftAnkel_TextBlock.Foreground = brush;
            LeftFoot_TextBlock.Foreground = brush;
            Extra_Adaptor17.Foreground = brush;
            Extra_Adaptor18.Foreground = brush;
            Extra_Adaptor19.Foreground = brush;
            Extra_Adaptor20.Foreground = brush;
            Extra_Adaptor21.Foreground = brush;
            Extra_Adaptor22.Foreground = brush;
            Extra_Adaptor23.Foreground = brush;
        }

        /// <summary>
        /// Appends one brush per child in index order, so Reset_All_Brushes can use the same index
        /// to restore it. Each child must be a ModelVisual3D holding a GeometryModel3D with a
        /// DiffuseMaterial, or a null from one of the casts throws.
        /// </summary>
        private void Save_All_Brushes()
        {
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D visual = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D geometry = visual.Content as GeometryModel3D;
                DiffuseMaterial material = geometry.Material as DiffuseMaterial;
                // Adding never clears Model_Brush, so entries from an earlier call stay at the
                // front. The restore loop only reads the first Children.Count entries.
                Model_Brush.Add(material.Brush);
            }
        }

        /// <summary>
        /// Must run after Save_All_Brushes with the children in the same order. If there are fewer
        /// saved brushes than children, the index goes out of range.
        /// </summary>
        private void Reset_All_Brushes()
        {
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D visual = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D geometry = visual.Content as GeometryModel3D;
                DiffuseMaterial material = geometry.Material as DiffuseMaterial;
                // This swaps the brush reference back in and does not touch the brush that was
                // replaced.
                material.Brush = Model_Brush[i];
            }
        }
    }
}
