/*
 * Highlights one selectable part of a 3D figure and records it as the part to move. Select_Organ
 * takes a part key and first calls Reset_All_Brushes and Reset_All_Textblock. It then walks an
 * else-if chain of exact string matches. The matching branch takes the GeometryModel3D out of each
 * piece's Content and repaints that model's DiffuseMaterial LightSkyBlue. It then sets
 * Is_Move_Model and MovingModel, turns one TextBlock DarkRed and stores that TextBlock in
 * Last_Block. These three values are fields on the window, so they outlive the call and carry the
 * current selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        #region 选择器官

        /// <summary>
        /// Selects the part named by Organ_Name; at most one branch runs, because the twenty-two
        /// tests form a single else-if chain. Keys compare with ==, which for strings is ordinal
        /// and case-sensitive, so "shoulder_right" or a key with extra spaces matches nothing. A
        /// null key also matches nothing and throws no exception, since == against a null string is
        /// simply false. When nothing matches, only the two reset calls have an effect:
        /// Is_Move_Model, MovingModel and Last_Block keep whatever an earlier call left in them.
        /// </summary>
        private void Select_Organ(string Organ_Name)
        {
            // Both reset calls come before the branch tests, so they run for every key, matched or
            // not. The LightSkyBlue brushes set below are assigned after this call, so they are
            // the values left when Select_Organ returns.
            Reset_All_Brushes();
            // Runs before the branch sets a Foreground. If the order were swapped, anything this
            // call changes on the same TextBlock would land on top of the DarkRed highlight.
            Reset_All_Textblock();
            
            // Shoulder_Right is built from five pieces, shoulderr00 to shoulderr04, and every
            // piece gets the same treatment.
            if (Organ_Name == "Shoulder_Right")
            {
                // The as cast yields null when Content is not a GeometryModel3D, and reading
                // Material a few lines down then throws NullReferenceException. So every piece
                // named here must hold a GeometryModel3D whose Material is a DiffuseMaterial. If a
                // lookup throws, the resets above have already run, but no brush has been set and
                // the selection fields are unchanged.
                GeometryModel3D g0 = this.shoulderr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.shoulderr01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.shoulderr02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.shoulderr03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.shoulderr04.Content as GeometryModel3D;
                // The DiffuseMaterial is changed in place rather than replaced. Any other model
                // holding this same material instance therefore changes color along with this
                // piece.
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                // Brushes.LightSkyBlue is a predefined, frozen WPF brush, so one shared object can
                // be assigned to every material without creating new brushes.
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // MovingModel takes the key with its underscore dropped, so "Shoulder_Right"
                // becomes "ShoulderRight". Only the two chest branches store a value equal to the
                // key itself. Is_Move_Model is set to true in every branch, never false.
                MovingModel = "ShoulderRight";
                //高亮显示模型名称
                RightUpperArm_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Last_Block keeps a reference to the label just colored DarkRed, so that label
                // stays reachable after this call returns.
                Last_Block = RightUpperArm_TextBlock;
             
            }

            else if (Organ_Name == "Arm_Right")
            {
                // Arm_Right is the largest group in the chain, with ten pieces armr00 to armr09.
                // Arm_Left mirrors it with another ten.
                GeometryModel3D g0 = this.armr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.armr01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.armr02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.armr03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.armr04.Content as GeometryModel3D;
                GeometryModel3D g5 = this.armr05.Content as GeometryModel3D;
                GeometryModel3D g6 = this.armr06.Content as GeometryModel3D;
                GeometryModel3D g7 = this.armr07.Content as GeometryModel3D;
                GeometryModel3D g8 = this.armr08.Content as GeometryModel3D;
                GeometryModel3D g9 = this.armr09.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                DiffuseMaterial dm5 = g5.Material as DiffuseMaterial;
                DiffuseMaterial dm6 = g6.Material as DiffuseMaterial;
                DiffuseMaterial dm7 = g7.Material as DiffuseMaterial;
                DiffuseMaterial dm8 = g8.Material as DiffuseMaterial;
                DiffuseMaterial dm9 = g9.Material as DiffuseMaterial;
                // The ten brush assignments come only after all ten Content casts and all ten
                // Material casts. If any of those lookups fails, none of the arm's brushes has
                // been set yet.
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm5.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm6.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm7.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm8.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm9.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // For example, Select_Organ("Arm_Right") ends with Is_Move_Model true, MovingModel
                // "ArmRight", RightHand_TextBlock drawn in DarkRed, and Last_Block pointing to
                // RightHand_TextBlock.
                MovingModel = "ArmRight";
                //高亮显示模型名称
                RightHand_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightHand_TextBlock;
            }
            else if (Organ_Name == "Elbow_Right")
            {
                // In this branch each Content lookup is paired with its Material cast. The four
                // brush assignments still follow all of the lookups, so on success or failure the
                // result matches the branches that group the lookups first.
                GeometryModel3D g0 = this.elbowr00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                GeometryModel3D g1 = this.elbowr01.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                GeometryModel3D g2 = this.elbowr02.Content as GeometryModel3D;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                GeometryModel3D g3 = this.elbowr03.Content as GeometryModel3D;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                MovingModel = "ElbowRight";
                //高亮显示模型名称
                Head_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Foreground and Last_Block name the same TextBlock in every branch. Change both
                // lines together when moving a part to another label; otherwise Last_Block would
                // refer to a label other than the one colored.
                Last_Block = Head_TextBlock;
             }
            else if (Organ_Name == "Hand_Right")
            {
                // Hand_Right lights four pieces, handr00 to handr03; Hand_Left mirrors it with
                // handl00 to handl03.
                GeometryModel3D g0 = this.handr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.handr01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.handr02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.handr03.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                MovingModel = "HandRight";
                //高亮显示模型名称
                Extra_Adaptor17.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Hand_Right highlights Extra_Adaptor17 rather than a control whose name ends in
                // _TextBlock. Extra_Adaptor17 to Extra_Adaptor21 are the labels used by
                // Hand_Right, Chest00, Chest01, Tire_Left and Tire_Right, in that order.
                Last_Block = Extra_Adaptor17;
                 
            }
            else if (Organ_Name == "Shoulder_Left")
            {
                // Shoulder_Left follows the Shoulder_Right pattern with shoulderl00 to
                // shoulderl04, five pieces.
                GeometryModel3D g0 = this.shoulderl00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.shoulderl01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.shoulderl02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.shoulderl03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.shoulderl04.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "ShoulderLeft", and the branch colors RightBottom_TextBlock as its label.
                MovingModel = "ShoulderLeft";
                //高亮显示模型名称
                RightBottom_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightBottom_TextBlock;
                 
            }
            else if (Organ_Name == "Arm_Left")
            {
                // Arm_Left lights ten pieces, arml00 to arml09, with every cast done before any
                // brush is set.
                GeometryModel3D g0 = this.arml00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.arml01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.arml02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.arml03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.arml04.Content as GeometryModel3D;
                GeometryModel3D g5 = this.arml05.Content as GeometryModel3D;
                GeometryModel3D g6 = this.arml06.Content as GeometryModel3D;
                GeometryModel3D g7 = this.arml07.Content as GeometryModel3D;
                GeometryModel3D g8 = this.arml08.Content as GeometryModel3D;
                GeometryModel3D g9 = this.arml09.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                DiffuseMaterial dm5 = g5.Material as DiffuseMaterial;
                DiffuseMaterial dm6 = g6.Material as DiffuseMaterial;
                DiffuseMaterial dm7 = g7.Material as DiffuseMaterial;
                DiffuseMaterial dm8 = g8.Material as DiffuseMaterial;
                DiffuseMaterial dm9 = g9.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm5.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm6.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm7.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm8.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm9.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                MovingModel = "ArmLeft";
                //高亮显示模型名称
                RightFoot_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightFoot_TextBlock;
              }
            else if (Organ_Name == "Elbow_Left")
            {
                // Elbow_Left pairs each lookup with its material cast, as Elbow_Right does, and
                // paints the four pieces elbowl00 to elbowl03 only after all of them.
                GeometryModel3D g0 = this.elbowl00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                GeometryModel3D g1 = this.elbowl01.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                GeometryModel3D g2 = this.elbowl02.Content as GeometryModel3D;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                GeometryModel3D g3 = this.elbowl03.Content as GeometryModel3D;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "ElbowLeft", and LeftUpperArm_TextBlock becomes the highlighted label and
                // Last_Block.
                MovingModel = "ElbowLeft";
                //高亮显示模型名称
                LeftUpperArm_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftUpperArm_TextBlock;
               
            }
            else if (Organ_Name == "Hand_Left")
            {
                // Hand_Left lights handl00 to handl03. A failed cast on any of the four stops the
                // method before Is_Move_Model is set.
                GeometryModel3D g0 = this.handl00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.handl01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.handl02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.handl03.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "HandLeft", and the branch labels it with LeftHand_TextBlock.
                MovingModel = "HandLeft";
                //高亮显示模型名称
                LeftHand_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftHand_TextBlock;
                 
            }
            else if (Organ_Name == "Bottom_Right")
            {
                // Bottom_Right, Thigh_Right and Ankel_Right, and their left-hand counterparts,
                // each light exactly two pieces.
                GeometryModel3D g0 = this.bottomr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.bottomr01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "BottomRight", and RightAnkel_TextBlock becomes the highlighted label.
                MovingModel = "BottomRight";
                //高亮显示模型名称
                RightAnkel_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightAnkel_TextBlock;
            }
            else if (Organ_Name == "Thigh_Right")
            {
                // Thigh_Right covers thighr00 and thighr01.
                GeometryModel3D g0 = this.thighr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.thighr01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "ThighRight", and LeftShoulder_TextBlock is the label colored and kept in
                // Last_Block.
                MovingModel = "ThighRight";
                //高亮显示模型名称
                LeftShoulder_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftShoulder_TextBlock;
            }
            else if (Organ_Name == "Leg_Right")
            {
                // Leg_Right lights five leg pieces, legr00 to legr04, plus kneer00. No key in this
                // chain selects the knee by itself; it is always repainted together with the right
                // leg.
                GeometryModel3D g0 = this.legr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.legr01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.legr02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.legr03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.legr04.Content as GeometryModel3D;
                GeometryModel3D g5 = this.kneer00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                DiffuseMaterial dm5 = g5.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm5.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Tracing Select_Organ("Leg_Right"): six materials turn LightSkyBlue,
                // Is_Move_Model becomes true, MovingModel becomes "LegRight", and
                // RightShoulder_TextBlock turns DarkRed and is stored in Last_Block.
                MovingModel = "LegRight";
                //高亮显示模型名称
                RightShoulder_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightShoulder_TextBlock;
            }
            else if (Organ_Name == "Ankel_Right")
            {
                // Ankel_Right covers ankelr00 and ankelr01, and the key keeps the Ankel spelling,
                // so "Ankle_Right" would match no branch.
                GeometryModel3D g0 = this.ankelr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.ankelr01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "AnkelRight", spelled the same way as the key, and LeftBottom_TextBlock
                // becomes the label.
                MovingModel = "AnkelRight";
                //高亮显示模型名称
                LeftBottom_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftBottom_TextBlock;
            }
            else if (Organ_Name == "Foot_Right")
            {

                // Foot_Right lights five pieces, footr00 to footr04.
                GeometryModel3D g0 = this.footr00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.footr01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.footr02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.footr03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.footr04.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "FootRight", and LeftFoot_TextBlock becomes the highlighted label.
                MovingModel = "FootRight";
                //高亮显示模型名称
                LeftFoot_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftFoot_TextBlock;
             }
            else if (Organ_Name == "Bottom_Left")
            {
                // Bottom_Left covers bottoml00 and bottoml01.
                GeometryModel3D g0 = this.bottoml00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.bottoml01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "BottomLeft", and LeftThigh_TextBlock is the label set here.
                MovingModel = "BottomLeft";
                //高亮显示模型名称
                LeftThigh_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftThigh_TextBlock;
            }
            else if (Organ_Name == "Thigh_Left")
            {
                // Thigh_Left covers thighl00 and thighl01.
                GeometryModel3D g0 = this.thighl00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.thighl01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "ThighLeft", and the branch colors LeftLeg_TextBlock.
                MovingModel = "ThighLeft";
                //高亮显示模型名称
                LeftLeg_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftLeg_TextBlock;
            }
            else if (Organ_Name == "Leg_Left")
            {
                // Leg_Left mirrors Leg_Right: legl00 to legl04 plus the left knee.
                GeometryModel3D g0 = this.legl00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.legl01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.legl02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.legl03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.legl04.Content as GeometryModel3D;
                // kneel00 is repainted only through this branch, so selecting the left leg always
                // repaints the left knee as well.
                GeometryModel3D g5 = this.kneel00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                DiffuseMaterial dm5 = g5.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm5.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "LegLeft", and LeftAnkel_TextBlock becomes the highlighted label.
                MovingModel = "LegLeft";
                //高亮显示模型名称
                LeftAnkel_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftAnkel_TextBlock;
            }
            else if (Organ_Name == "Ankel_Left")
            {
                // Ankel_Left covers ankell00 and ankell01, using the same Ankel spelling as its
                // right-hand match.
                GeometryModel3D g0 = this.ankell00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.ankell01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "AnkelLeft", and RightThigh_TextBlock is the label colored here.
                MovingModel = "AnkelLeft";
                //高亮显示模型名称
                RightThigh_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightThigh_TextBlock;
            }
            else if (Organ_Name == "Foot_Left")
            {
                // Foot_Left lights five pieces, footl00 to footl04.
                GeometryModel3D g0 = this.footl00.Content as GeometryModel3D;
                GeometryModel3D g1 = this.footl01.Content as GeometryModel3D;
                GeometryModel3D g2 = this.footl02.Content as GeometryModel3D;
                GeometryModel3D g3 = this.footl03.Content as GeometryModel3D;
                GeometryModel3D g4 = this.footl04.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "FootLeft", and RightLeg_TextBlock becomes the highlighted label and
                // Last_Block.
                MovingModel = "FootLeft";
                //高亮显示模型名称
                RightLeg_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightLeg_TextBlock;
             }
            else if (Organ_Name == "Tire_Left")
            {
                // Each tire branch lights two pieces, pairing every lookup with its material cast
                // before either brush is set.
                GeometryModel3D g0 = this.tirel00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                GeometryModel3D g1 = this.tirel01.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "TireLeft" and highlights Extra_Adaptor20.
                MovingModel = "TireLeft";
                //高亮显示模型名称
                Extra_Adaptor20.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
            }
            else if (Organ_Name == "Tire_Right")
            {
                // Tire_Right covers tirer00 and tirer01, in the same order as Tire_Left.
                GeometryModel3D g0 = this.tirer00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                GeometryModel3D g1 = this.tirer01.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "TireRight" and highlights Extra_Adaptor21.
                MovingModel = "TireRight";
                //高亮显示模型名称
                Extra_Adaptor21.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor21;
            }
            else if (Organ_Name == "Chest00")
            {
                // Chest00 covers chest00 and body00. No other branch touches body00, so this key
                // is the only one that repaints it.
                GeometryModel3D g0 = this.chest00.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;
                GeometryModel3D g1 = this.body00.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;

                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // The chest keys are stored unchanged: "Chest00" stays "Chest00", unlike the
                // underscore-dropping of every other branch.
                MovingModel = "Chest00";
                //高亮显示模型名称
                Extra_Adaptor18.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            else if (Organ_Name == "Chest01")
            {
                // Chest01 groups chest01 and chest02 with the right/left pairs chestr03/chestl03,
                // chestr04/chestl04 and chestr05/chestl05, eight pieces in total. None of them
                // overlaps with Chest00's pieces.
                GeometryModel3D g0 = this.chest01.Content as GeometryModel3D;
                DiffuseMaterial dm0 = g0.Material as DiffuseMaterial;

                GeometryModel3D g1 = this.chest02.Content as GeometryModel3D;
                DiffuseMaterial dm1 = g1.Material as DiffuseMaterial;

                GeometryModel3D g2 = this.chestr03.Content as GeometryModel3D;
                DiffuseMaterial dm2 = g2.Material as DiffuseMaterial;

                GeometryModel3D g3 = this.chestl03.Content as GeometryModel3D;
                DiffuseMaterial dm3 = g3.Material as DiffuseMaterial;

                GeometryModel3D g4 = this.chestr04.Content as GeometryModel3D;
                DiffuseMaterial dm4 = g4.Material as DiffuseMaterial;

                GeometryModel3D g5 = this.chestl04.Content as GeometryModel3D;
                DiffuseMaterial dm5 = g5.Material as DiffuseMaterial;

                GeometryModel3D g6 = this.chestr05.Content as GeometryModel3D;
                DiffuseMaterial dm6 = g6.Material as DiffuseMaterial;

                GeometryModel3D g7 = this.chestl05.Content as GeometryModel3D;
                DiffuseMaterial dm7 = g7.Material as DiffuseMaterial;

                // All eight brushes are set after the eight lookups. A failed cast on any chest
                // piece therefore leaves none of the group repainted.
                dm0.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm5.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm6.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                dm7.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                //保存选择项和模型状态
                Is_Move_Model = true;
                // Stores "Chest01" unchanged. Any code comparing MovingModel must use these exact
                // stored strings, not the keys passed in, for every branch except the two chest
                // ones.
                MovingModel = "Chest01";
                //高亮显示模型名称
                Extra_Adaptor19.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Extra_Adaptor19 becomes Last_Block, closing the last branch. A key that matches
                // none of the twenty-two tests reaches the end of the method having done nothing
                // beyond the two resets.
                Last_Block = Extra_Adaptor19;            
            }
        }

        #endregion

    }
}
