/*
 * Highlights one selectable part of a 3D figure, or one of two non-model settings, chosen by a
 * string key. Select_Organ first calls Reset_All_Brushes and then walks an if/else-if chain that
 * compares the key with fixed literals. The matching branch takes the GeometryModel3D from each
 * named visual's Content and paints its DiffuseMaterial LightSkyBlue. It also sets Is_Move_Model
 * and MovingModel, turns one label's Foreground DarkRed and stores that label in Last_Block. The
 * method returns nothing: its result is those brushes and the three fields it assigns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Organ_Name must match a literal exactly, because == on strings is ordinal and
        /// case-sensitive, so "shoulder_right" or a trailing space matches no branch. A null or
        /// unknown name falls through every branch without throwing and leaves only the effect of
        /// Reset_All_Brushes. At most one branch runs, since the chain is else-if and all literals
        /// differ. For the limb keys, the stored MovingModel drops the underscore: "Shoulder_Right"
        /// becomes "ShoulderRight". "Chest00", "Chest01", "Speed" and "Time" are stored unchanged.
        /// </summary>
        private void Select_Organ(string Organ_Name)
        {
            // This runs before the chain, so the branch's LightSkyBlue brushes and DarkRed
            // foreground are written last. If it ran after the chain, it could overwrite them on
            // any material or label it also touches.
            Reset_All_Brushes();
            if (Organ_Name == "Shoulder_Right")
            {
                // Every piece is read with "as" casts. If a visual's Content is not a
                // GeometryModel3D, or its Material is not a DiffuseMaterial, the cast gives null
                // and the next dereference throws NullReferenceException. CreatePart gives every
                // piece its own plain DiffuseMaterial for this to work.
                GeometryModel3D geo00 = shoulderr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = shoulderr01.Content as GeometryModel3D;
                GeometryModel3D geo02 = shoulderr02.Content as GeometryModel3D;
                GeometryModel3D geo03 = shoulderr03.Content as GeometryModel3D;
                GeometryModel3D geo04 = shoulderr04.Content as GeometryModel3D;
                // Every Content cast above finishes before any Material is read, and every
                // Material is read before the first brush is set. A null model therefore throws
                // before this branch paints anything. A material that is not a DiffuseMaterial
                // fails only at its own Brush assignment below, after the earlier pieces of the
                // branch are already painted.
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                // Brushes.LightSkyBlue is a frozen brush shared across WPF. The assignment
                // replaces each material's brush reference instead of editing a brush, so all five
                // pieces point at one object and no brush is allocated per piece. Any other model
                // that holds the same DiffuseMaterial instance turns blue as well.
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                // Every branch that paints model pieces sets this to true. The Speed and Time
                // branches at the end do not assign it.
                Is_Move_Model = true;
                // The key "Shoulder_Right" is stored here as "ShoulderRight", with the underscore
                // dropped.
                MovingModel = "ShoulderRight";
                // Each branch marks one fixed label. The pairing comes only from this code, not
                // from the names: this key marks RightUpperArm_TextBlock.
                RightUpperArm_TextBlock.Foreground = Brushes.DarkRed;
                // After this call, Last_Block refers to the label that was just turned DarkRed.
                Last_Block = RightUpperArm_TextBlock;

            }
            else if (Organ_Name == "Arm_Right")
            {
                // This part has ten pieces, armr00 through armr09. Arm_Right and Arm_Left have the
                // largest piece sets in the chain.
                GeometryModel3D geo00 = armr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = armr01.Content as GeometryModel3D;
                GeometryModel3D geo02 = armr02.Content as GeometryModel3D;
                GeometryModel3D geo03 = armr03.Content as GeometryModel3D;
                GeometryModel3D geo04 = armr04.Content as GeometryModel3D;
                GeometryModel3D geo05 = armr05.Content as GeometryModel3D;
                GeometryModel3D geo06 = armr06.Content as GeometryModel3D;
                GeometryModel3D geo07 = armr07.Content as GeometryModel3D;
                GeometryModel3D geo08 = armr08.Content as GeometryModel3D;
                GeometryModel3D geo09 = armr09.Content as GeometryModel3D;
                // A null in any of the ten models throws here, before mat00 receives its brush.
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                DiffuseMaterial mat05 = geo05.Material as DiffuseMaterial;
                DiffuseMaterial mat06 = geo06.Material as DiffuseMaterial;
                DiffuseMaterial mat07 = geo07.Material as DiffuseMaterial;
                DiffuseMaterial mat08 = geo08.Material as DiffuseMaterial;
                DiffuseMaterial mat09 = geo09.Material as DiffuseMaterial;
                // The ten assignments run in index order, so a failure at matNN leaves mat00 up to
                // the previous index already blue.
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                mat05.Brush = Brushes.LightSkyBlue;
                mat06.Brush = Brushes.LightSkyBlue;
                mat07.Brush = Brushes.LightSkyBlue;
                mat08.Brush = Brushes.LightSkyBlue;
                mat09.Brush = Brushes.LightSkyBlue;
                // The state matches the other body-part branches; only the stored name "ArmRight"
                // differs.
                Is_Move_Model = true;
                MovingModel = "ArmRight";
                // The key "Arm_Right" marks RightHand_TextBlock.
                RightHand_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightHand_TextBlock;
            }
            else if (Organ_Name == "Elbow_Right")
            {
                // Here each piece is fetched and cast in alternating pairs instead of two passes.
                // All four Material reads still come before the first brush assignment, so the
                // failure rules stated for the shoulder branch still hold.
                GeometryModel3D geo00 = elbowr00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = elbowr01.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                GeometryModel3D geo02 = elbowr02.Content as GeometryModel3D;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                GeometryModel3D geo03 = elbowr03.Content as GeometryModel3D;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ElbowRight";
                // The key "Elbow_Right" marks Head_TextBlock and stores "ElbowRight".
                Head_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = Head_TextBlock;
            }
            else if (Organ_Name == "Hand_Right")
            {
                // This hand has four pieces, handr00 through handr03, and the same four-piece
                // count as the elbows.
                GeometryModel3D geo00 = handr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = handr01.Content as GeometryModel3D;
                GeometryModel3D geo02 = handr02.Content as GeometryModel3D;
                GeometryModel3D geo03 = handr03.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "HandRight";
                // The label for Hand_Right is Extra_Adaptor17. It is used only through Foreground
                // and the Last_Block reference, just like the TextBlock labels.
                Extra_Adaptor17.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor17;
            }
            else if (Organ_Name == "Shoulder_Left")
            {
                // This mirrors the right-shoulder branch with the l-suffixed visuals shoulderl00
                // through shoulderl04, five pieces.
                GeometryModel3D geo00 = shoulderl00.Content as GeometryModel3D;
                GeometryModel3D geo01 = shoulderl01.Content as GeometryModel3D;
                GeometryModel3D geo02 = shoulderl02.Content as GeometryModel3D;
                GeometryModel3D geo03 = shoulderl03.Content as GeometryModel3D;
                GeometryModel3D geo04 = shoulderl04.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ShoulderLeft";
                // The key "Shoulder_Left" marks RightBottom_TextBlock and stores "ShoulderLeft".
                RightBottom_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightBottom_TextBlock;
            }
            else if (Organ_Name == "Arm_Left")
            {
                // This mirrors Arm_Right with ten pieces, arml00 through arml09, each fetched
                // before any material is read.
                GeometryModel3D geo00 = arml00.Content as GeometryModel3D;
                GeometryModel3D geo01 = arml01.Content as GeometryModel3D;
                GeometryModel3D geo02 = arml02.Content as GeometryModel3D;
                GeometryModel3D geo03 = arml03.Content as GeometryModel3D;
                GeometryModel3D geo04 = arml04.Content as GeometryModel3D;
                GeometryModel3D geo05 = arml05.Content as GeometryModel3D;
                GeometryModel3D geo06 = arml06.Content as GeometryModel3D;
                GeometryModel3D geo07 = arml07.Content as GeometryModel3D;
                GeometryModel3D geo08 = arml08.Content as GeometryModel3D;
                GeometryModel3D geo09 = arml09.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                DiffuseMaterial mat05 = geo05.Material as DiffuseMaterial;
                DiffuseMaterial mat06 = geo06.Material as DiffuseMaterial;
                DiffuseMaterial mat07 = geo07.Material as DiffuseMaterial;
                DiffuseMaterial mat08 = geo08.Material as DiffuseMaterial;
                DiffuseMaterial mat09 = geo09.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                mat05.Brush = Brushes.LightSkyBlue;
                mat06.Brush = Brushes.LightSkyBlue;
                mat07.Brush = Brushes.LightSkyBlue;
                mat08.Brush = Brushes.LightSkyBlue;
                mat09.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ArmLeft";
                // The key "Arm_Left" marks RightFoot_TextBlock and stores "ArmLeft".
                RightFoot_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightFoot_TextBlock;
            }
            else if (Organ_Name == "Elbow_Left")
            {
                // This mirrors Elbow_Right with the four visuals elbowl00 through elbowl03,
                // fetched in alternating pairs.
                GeometryModel3D geo00 = elbowl00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = elbowl01.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                GeometryModel3D geo02 = elbowl02.Content as GeometryModel3D;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                GeometryModel3D geo03 = elbowl03.Content as GeometryModel3D;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ElbowLeft";
                // The key "Elbow_Left" marks LeftUpperArm_TextBlock.
                LeftUpperArm_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftUpperArm_TextBlock;
            }
            else if (Organ_Name == "Hand_Left")
            {
                // This mirrors Hand_Right with handl00 through handl03.
                GeometryModel3D geo00 = handl00.Content as GeometryModel3D;
                GeometryModel3D geo01 = handl01.Content as GeometryModel3D;
                GeometryModel3D geo02 = handl02.Content as GeometryModel3D;
                GeometryModel3D geo03 = handl03.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "HandLeft";
                // The key "Hand_Left" marks LeftHand_TextBlock and stores "HandLeft".
                LeftHand_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftHand_TextBlock;
            }
            else if (Organ_Name == "Bottom_Right")
            {
                // This part has two pieces, bottomr00 and bottomr01. The thigh, ankle, tire and
                // Chest00 branches also paint two pieces each.
                GeometryModel3D geo00 = bottomr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = bottomr01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "BottomRight";
                // The key "Bottom_Right" marks RightAnkel_TextBlock and stores "BottomRight".
                RightAnkel_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightAnkel_TextBlock;
            }
            else if (Organ_Name == "Thigh_Right")
            {
                // This part has the two visuals thighr00 and thighr01.
                GeometryModel3D geo00 = thighr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = thighr01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ThighRight";
                // The key "Thigh_Right" marks LeftShoulder_TextBlock.
                LeftShoulder_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftShoulder_TextBlock;
            }
            else if (Organ_Name == "Leg_Right")
            {
                // There are six pieces: the five legr visuals plus kneer00. Selecting the leg
                // therefore also paints the knee, and the knee has no key of its own in this
                // chain.
                GeometryModel3D geo00 = legr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = legr01.Content as GeometryModel3D;
                GeometryModel3D geo02 = legr02.Content as GeometryModel3D;
                GeometryModel3D geo03 = legr03.Content as GeometryModel3D;
                GeometryModel3D geo04 = legr04.Content as GeometryModel3D;
                // geo05 comes from kneer00, not legr05, so the index no longer matches the
                // visual's name.
                GeometryModel3D geo05 = kneer00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                DiffuseMaterial mat05 = geo05.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                mat05.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "LegRight";
                // The key "Leg_Right" marks RightShoulder_TextBlock and stores "LegRight".
                RightShoulder_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightShoulder_TextBlock;
            }
            else if (Organ_Name == "Ankel_Right")
            {
                // This part has the two visuals ankelr00 and ankelr01. The key keeps the spelling
                // "Ankel", so a caller passing "Ankle_Right" matches nothing.
                GeometryModel3D geo00 = ankelr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = ankelr01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "AnkelRight";
                // The key "Ankel_Right" marks LeftBottom_TextBlock and stores "AnkelRight".
                LeftBottom_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftBottom_TextBlock;
            }
            else if (Organ_Name == "Foot_Right")
            {
                // This foot has five pieces, footr00 through footr04, the same count as each
                // shoulder.
                GeometryModel3D geo00 = footr00.Content as GeometryModel3D;
                GeometryModel3D geo01 = footr01.Content as GeometryModel3D;
                GeometryModel3D geo02 = footr02.Content as GeometryModel3D;
                GeometryModel3D geo03 = footr03.Content as GeometryModel3D;
                GeometryModel3D geo04 = footr04.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "FootRight";
                // The key "Foot_Right" marks LeftFoot_TextBlock.
                LeftFoot_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftFoot_TextBlock;
            }
            else if (Organ_Name == "Bottom_Left")
            {
                // This mirrors Bottom_Right with bottoml00 and bottoml01.
                GeometryModel3D geo00 = bottoml00.Content as GeometryModel3D;
                GeometryModel3D geo01 = bottoml01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "BottomLeft";
                // The key "Bottom_Left" marks LeftThigh_TextBlock and stores "BottomLeft".
                LeftThigh_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftThigh_TextBlock;
            }
            else if (Organ_Name == "Thigh_Left")
            {
                // This mirrors Thigh_Right with thighl00 and thighl01.
                GeometryModel3D geo00 = thighl00.Content as GeometryModel3D;
                GeometryModel3D geo01 = thighl01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ThighLeft";
                // The key "Thigh_Left" marks LeftLeg_TextBlock.
                LeftLeg_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftLeg_TextBlock;
            }
            else if (Organ_Name == "Leg_Left")
            {
                // This mirrors Leg_Right: five legl visuals plus kneel00 as geo05, so the left
                // knee is painted with the leg.
                GeometryModel3D geo00 = legl00.Content as GeometryModel3D;
                GeometryModel3D geo01 = legl01.Content as GeometryModel3D;
                GeometryModel3D geo02 = legl02.Content as GeometryModel3D;
                GeometryModel3D geo03 = legl03.Content as GeometryModel3D;
                GeometryModel3D geo04 = legl04.Content as GeometryModel3D;
                GeometryModel3D geo05 = kneel00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                DiffuseMaterial mat05 = geo05.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                mat05.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "LegLeft";
                // The key "Leg_Left" marks LeftAnkel_TextBlock and stores "LegLeft".
                LeftAnkel_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftAnkel_TextBlock;
            }
            else if (Organ_Name == "Ankel_Left")
            {
                // This mirrors Ankel_Right with ankell00 and ankell01.
                GeometryModel3D geo00 = ankell00.Content as GeometryModel3D;
                GeometryModel3D geo01 = ankell01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "AnkelLeft";
                // The key "Ankel_Left" marks RightThigh_TextBlock.
                RightThigh_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightThigh_TextBlock;
            }
            else if (Organ_Name == "Foot_Left")
            {
                // This mirrors Foot_Right with footl00 through footl04.
                GeometryModel3D geo00 = footl00.Content as GeometryModel3D;
                GeometryModel3D geo01 = footl01.Content as GeometryModel3D;
                GeometryModel3D geo02 = footl02.Content as GeometryModel3D;
                GeometryModel3D geo03 = footl03.Content as GeometryModel3D;
                GeometryModel3D geo04 = footl04.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "FootLeft";
                // The key "Foot_Left" marks RightLeg_TextBlock and stores "FootLeft".
                RightLeg_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightLeg_TextBlock;
            }
            else if (Organ_Name == "Tire_Left")
            {
                // The tire has two pieces, tirel00 and tirel01, fetched in alternating pairs like
                // the elbows.
                GeometryModel3D geo00 = tirel00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = tirel01.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "TireLeft";
                // The key "Tire_Left" marks Extra_Adaptor20.
                Extra_Adaptor20.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
            }
            else if (Organ_Name == "Tire_Right")
            {
                // This mirrors Tire_Left with tirer00 and tirer01.
                GeometryModel3D geo00 = tirer00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = tirer01.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "TireRight";
                // The key "Tire_Right" marks Extra_Adaptor21 and stores "TireRight".
                Extra_Adaptor21.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor21;
            }
            else if (Organ_Name == "Chest00")
            {
                // Two pieces come from differently named visuals, chest00 and body00, so selecting
                // "Chest00" paints body00 too.
                GeometryModel3D geo00 = chest00.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = body00.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                // This key is stored unchanged, since it has no underscore to drop.
                MovingModel = "Chest00";
                // The key "Chest00" marks Extra_Adaptor18.
                Extra_Adaptor18.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            else if (Organ_Name == "Chest01")
            {
                // There are eight pieces: chest01 and chest02, then the right and left visuals for
                // indices 03 to 05 in alternating order. One selection therefore paints both sides
                // of the chest.
                GeometryModel3D geo00 = chest01.Content as GeometryModel3D;
                DiffuseMaterial mat00 = geo00.Material as DiffuseMaterial;
                GeometryModel3D geo01 = chest02.Content as GeometryModel3D;
                DiffuseMaterial mat01 = geo01.Material as DiffuseMaterial;
                GeometryModel3D geo02 = chestr03.Content as GeometryModel3D;
                DiffuseMaterial mat02 = geo02.Material as DiffuseMaterial;
                GeometryModel3D geo03 = chestl03.Content as GeometryModel3D;
                DiffuseMaterial mat03 = geo03.Material as DiffuseMaterial;
                GeometryModel3D geo04 = chestr04.Content as GeometryModel3D;
                DiffuseMaterial mat04 = geo04.Material as DiffuseMaterial;
                GeometryModel3D geo05 = chestl04.Content as GeometryModel3D;
                DiffuseMaterial mat05 = geo05.Material as DiffuseMaterial;
                GeometryModel3D geo06 = chestr05.Content as GeometryModel3D;
                DiffuseMaterial mat06 = geo06.Material as DiffuseMaterial;
                GeometryModel3D geo07 = chestl05.Content as GeometryModel3D;
                DiffuseMaterial mat07 = geo07.Material as DiffuseMaterial;
                // All eight Material reads above come before this line, so a null model throws
                // before any chest piece turns blue.
                mat00.Brush = Brushes.LightSkyBlue;
                mat01.Brush = Brushes.LightSkyBlue;
                mat02.Brush = Brushes.LightSkyBlue;
                mat03.Brush = Brushes.LightSkyBlue;
                mat04.Brush = Brushes.LightSkyBlue;
                mat05.Brush = Brushes.LightSkyBlue;
                mat06.Brush = Brushes.LightSkyBlue;
                mat07.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "Chest01";
                // The key "Chest01" marks Extra_Adaptor19.
                Extra_Adaptor19.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor19;
            }
            else if (Organ_Name == "Speed")
            {
                // No model is painted here and Is_Move_Model is not assigned. It keeps whatever
                // value it held after Reset_All_Brushes ran, and only MovingModel and the label
                // change.
                MovingModel = "Speed";
                Speed_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = Speed_TextBlock;
            }
            else if (Organ_Name == "Time")
            {
                // Like Speed, this branch touches no model. It stores "Time" and marks
                // Delay_TextBlock, leaving Is_Move_Model as it was.
                MovingModel = "Time";
                Delay_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = Delay_TextBlock;
            }
        }
    }
}
