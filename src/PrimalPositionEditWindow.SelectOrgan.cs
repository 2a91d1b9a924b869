#pragma warning disable 1591

namespace WPFPriviRel {
    
    
    /// <summary>
    /// PrimalPositionEditWindow
    /// </summary>
    public partial class PrimalPositionEditWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        private void Select_Organ(string Organ_Name) { 
            Reset_All_Brushes(); 
            Reset_All_Textblock(); 
            if(Organ_Name=="Shoulder_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=shoulderr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=shoulderr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=shoulderr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=shoulderr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=shoulderr04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ShoulderRight"; 
                this.RightUpperArm_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightUpperArm_TextBlock; 
            }else if(Organ_Name=="Arm_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=armr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=armr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=armr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=armr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=armr04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm6=armr05.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm7=armr06.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm8=armr07.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm9=armr08.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm10=armr09.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm6=gm6.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm7=gm7.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm8=gm8.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm9=gm9.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm10=gm10.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm6.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm7.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm8.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm9.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm10.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ArmRight"; 
                this.RightHand_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightHand_TextBlock; 
            }else if(Organ_Name=="Elbow_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=elbowr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=elbowr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=elbowr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=elbowr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ElbowRight"; 
                this.Head_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Head_TextBlock; 
            }else if(Organ_Name=="Hand_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=handr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=handr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=handr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=handr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="HandRight"; 
                this.Extra_Adaptor17.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Extra_Adaptor17; 
            }else if(Organ_Name=="Shoulder_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=shoulderl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=shoulderl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=shoulderl02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=shoulderl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=shoulderl04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ShoulderLeft"; 
                this.RightBottom_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightBottom_TextBlock; 
            }else if(Organ_Name=="Arm_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=arml00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=arml01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=arml02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=arml03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=arml04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm6=arml05.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm7=arml06.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm8=arml07.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm9=arml08.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm10=arml09.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm6=gm6.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm7=gm7.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm8=gm8.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm9=gm9.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm10=gm10.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm6.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm7.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm8.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm9.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm10.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ArmLeft"; 
                this.RightFoot_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightFoot_TextBlock; 
            }else if(Organ_Name=="Elbow_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=elbowl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=elbowl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=elbowl02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=elbowl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ElbowLeft"; 
                this.LeftUpperArm_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftUpperArm_TextBlock; 
            }else if(Organ_Name=="Hand_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=handl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=handl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=handl02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=handl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="HandLeft"; 
                this.LeftHand_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftHand_TextBlock; 
            }else if(Organ_Name=="Bottom_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=bottomr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=bottomr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="BottomRight"; 
                this.RightAnkel_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightAnkel_TextBlock; 
            }else if(Organ_Name=="Thigh_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=thighr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=thighr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ThighRight"; 
                this.LeftShoulder_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftShoulder_TextBlock; 
            }else if(Organ_Name=="Leg_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=legr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=legr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=legr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=legr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=legr04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm6=kneer00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm6=gm6.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm6.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="LegRight"; 
                this.RightShoulder_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightShoulder_TextBlock; 
            }else if(Organ_Name=="Ankel_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=ankelr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=ankelr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="AnkelRight"; 
                this.LeftBottom_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftBottom_TextBlock; 
            }else if(Organ_Name=="Foot_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=footr00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=footr01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=footr02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=footr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=footr04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="FootRight"; 
                this.LeftFoot_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftFoot_TextBlock; 
            }else if(Organ_Name=="Bottom_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=bottoml00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=bottoml01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="BottomLeft"; 
                this.LeftThigh_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftThigh_TextBlock; 
            }else if(Organ_Name=="Thigh_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=thighl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=thighl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="ThighLeft"; 
                this.LeftLeg_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftLeg_TextBlock; 
            }else if(Organ_Name=="Leg_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=legl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=legl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=legl02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=legl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=legl04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm6=kneel00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm6=gm6.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm6.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="LegLeft"; 
                this.LeftAnkel_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=LeftAnkel_TextBlock; 
            }else if(Organ_Name=="Ankel_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=ankell00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=ankell01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="AnkelLeft"; 
                this.RightThigh_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightThigh_TextBlock; 
            }else if(Organ_Name=="Foot_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=footl00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=footl01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=footl02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=footl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=footl04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="FootLeft"; 
                this.RightLeg_TextBlock.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=RightLeg_TextBlock; 
            }else if(Organ_Name=="Tire_Left")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=tirel00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=tirel01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="TireLeft"; 
                this.Extra_Adaptor20.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Extra_Adaptor20; 
            }else if(Organ_Name=="Tire_Right")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=tirer00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=tirer01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="TireRight"; 
                this.Extra_Adaptor21.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Extra_Adaptor21; 
            }else if(Organ_Name=="Chest00")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=chest00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=body00.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="Chest00"; 
                this.Extra_Adaptor18.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Extra_Adaptor18; 
            }else if(Organ_Name=="Chest01")
            { 
                System.Windows.Media.Media3D.GeometryModel3D gm1=chest01.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm1=gm1.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm2=chest02.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm2=gm2.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm3=chestr03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm3=gm3.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm4=chestl03.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm4=gm4.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm5=chestr04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm5=gm5.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm6=chestl04.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm6=gm6.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm7=chestr05.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm7=gm7.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                System.Windows.Media.Media3D.GeometryModel3D gm8=chestl05.Content as System.Windows.Media.Media3D.GeometryModel3D; 
                System.Windows.Media.Media3D.DiffuseMaterial dm8=gm8.Material as System.Windows.Media.Media3D.DiffuseMaterial; 
                dm1.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm2.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm3.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm4.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm5.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm6.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm7.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                dm8.Brush=System.Windows.Media.Brushes.LightSkyBlue; 
                Is_Move_Model=true; 
                MovingModel="Chest01"; 
                this.Extra_Adaptor19.Foreground=System.Windows.Media.Brushes.DarkRed; 
                this.Last_Block=Extra_Adaptor19; 
            }
        } 

    }
}
