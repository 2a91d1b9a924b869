/*
 * Writes and reads a line-based text format of records grouped by number, each group introduced by
 * a header line that can carry its name. Each record holds 24 signed values, speed, delay, a loop
 * field and music fields. The saver turns values into offsets from a default pose, splits each
 * offset into a sign bitmask and a magnitude, encodes the loop and music state as numbers, and
 * writes the groups in index order. The loader parses the same fields back, restores the signs,
 * and rebuilds the loop flags and the number-to-name map.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.IO;

namespace WPFPriviRel
{
   class shrFileIO
    {
        /// <summary>
        /// Entries of one group must be adjacent, because a group run is detected by a change of
        /// number from the previous entry. Every group that gets written needs a name in numToName.
        /// The Pos arrays are changed in place, first into offsets and then into magnitudes.
        /// </summary>
        public static void SHRFileSaver(FlowChartContent.PosData[] OutputData, string filepath, double[] DefaultPosition, SortedDictionary<int, string> numToName)
        {
            // A lone entry with no positions means nothing usable was recorded, so the user is
            // told and no file is created.
            if (OutputData.Length == 1)
            {
                if (OutputData[0].Pos == null)
                {
                    MessageBox.Show("没有有效动作被保存，请检查有无设置起始位置");
                    return;
                }
            }
            StreamWriter sw = new StreamWriter(filepath);
            // The group array size is the highest group number plus one, but never under 25, so
            // the file has at least 25 group headers. Example: a highest number of 30 gives 31
            // slots; a highest number of 3 gives 25.
            int MaxToGroup = -1;
            foreach (var PosData in OutputData)
            {
                if (MaxToGroup < PosData.number)
                {
                    MaxToGroup = PosData.number;
                }
            }
            MaxToGroup++;
            if (MaxToGroup < 25)
            {
                MaxToGroup = 25;
            }
         
            bool[] GroutIsNotEmp = new bool[MaxToGroup];
            bool Is_Loop_Output_Start = false;
            int Loop_Time = 0;
            int Count = 0;
            string[][] OutPutString = new string[MaxToGroup][];
            
            int[] CountByGroup = new int[MaxToGroup];//每个组的条数
            for (int i = 0; i < MaxToGroup; i++)
            {
                CountByGroup[i] = 0;
                GroutIsNotEmp[i] = false;
            }
            int w = -1;
            for (int i = 0; i < OutputData.Length; i++)
            {

                // Counts the length of each run of consecutive entries with the same number; a new
                // run restarts the count at 1.
                if (w != OutputData[i].number)
                {
                    w = OutputData[i].number;
                    CountByGroup[w] = 1;//每个组的条数

                }
                else
                {
                    CountByGroup[w]++;//每个组的条数
                }

            }
            w = -1;
            for (int i = 0; i < MaxToGroup; i++)
            {
                // Only groups with more than one entry get a 1000-line buffer and are written out;
                // the others get a bare header later.
                if (CountByGroup[i] > 1)
                {
                    GroutIsNotEmp[i] = true;
                    OutPutString[i] = new string[1000];
                }
            }
            Count = 0;
            //Convert to relative position.
            for (int i = 0; i < OutputData.Length; i++)
            {
                // Both branches subtract the default pose, truncated to int, from every value,
                // turning absolute values into offsets.
                if (w != OutputData[i].number)
                {
                    w = OutputData[i].number;
                    for (int j = 0; j < 24; j++)
                    {
                        OutputData[i].Pos[j] = OutputData[i].Pos[j] - (int)DefaultPosition[j];
                    }
                }
                else
                {
                    for (int j = 0; j < 24; j++)
                    {
                        OutputData[i].Pos[j] = OutputData[i].Pos[j] - (int)DefaultPosition[j];
                    }
                }
            }
            w = -1;
            for (int i = 0; i < OutputData.Length; i++)
            {
                if (GroutIsNotEmp[OutputData[i].number] == true)
                {
                    if (w != (OutputData[i].number))
                    {
                        w = OutputData[i].number;
                        Count = 0;
                    }
                    // Each data line starts with a space, which is how the loader tells data lines
                    // from headers; fields are separated by two spaces.
                    string TempString = " ";
                    TempString += "253  1  " + OutputData[i].number + "  ";
                    // Loop field: entries from a loop start up to the entry before its end carry
                    // Loop_Time + 128, the end entry carries plain Loop_Time, and entries outside
                    // a loop carry 0. Example: a loop of 3 over three entries writes 131, 131, 3.
                    if (OutputData[i].Is_Loop_Start && !Is_Loop_Output_Start)
                    {
                        Is_Loop_Output_Start = true;
                        Loop_Time = OutputData[i].Loop_Time;
                        TempString += (OutputData[i].Loop_Time + 128) + "  ";
                    }
                    if (OutputData[i].Is_Loop_End && Is_Loop_Output_Start)
                    {
                        Is_Loop_Output_Start = false;
                        TempString += Loop_Time + "  ";
                        Loop_Time = 0;
                    }
                    if (!OutputData[i].Is_Loop_End && !OutputData[i].Is_Loop_Start && Is_Loop_Output_Start)
                    {
                        TempString += (Loop_Time+128) + "  ";
                    }
                    if (!OutputData[i].Is_Loop_End && !OutputData[i].Is_Loop_Start && !Is_Loop_Output_Start)
                    {
                        TempString += "0" + "  ";
                    }
                    // There are three sign masks, one per block of eight values. A negative value
                    // at index j sets bit 7 - (j mod 8) of its block's mask and is then stored as
                    // its magnitude. Example: Pos[0] = -5 and Pos[3] = -1 give a first mask of 128
                    // + 16 = 144 and stored values 5 and 1.
                    int _01agr = 0;
                    int _02agr = 0;
                    int _03agr = 0;
                    for (int j = 0; j < 24; j++)
                    {
                        if (j < 8)
                        {
                            if (OutputData[i].Pos[j] < 0)
                            {
                                _01agr += (int)Math.Pow(2, (7 - j));
                                OutputData[i].Pos[j] = OutputData[i].Pos[j] * -1;
                            }
                        }
                        if (j >= 8 && j < 16)
                        {
                            if (OutputData[i].Pos[j] < 0)
                            {
                                _02agr += (int)Math.Pow(2, (15 - j));
                                OutputData[i].Pos[j] = OutputData[i].Pos[j] * -1;
                            }
                        }
                        if (j >= 16 && j < 24)
                        {
                            if (OutputData[i].Pos[j] < 0)
                            {
                                _03agr += (int)Math.Pow(2, (23 - j));
                                OutputData[i].Pos[j] = OutputData[i].Pos[j] * -1;
                            }
                        }
                    }
                    TempString += _01agr + "  ";
                    TempString += _02agr + "  ";
                    TempString += _03agr + "  ";
                    TempString += OutputData[i].Pos[0] + "  ";
                    TempString += OutputData[i].Pos[1] + "  ";
                    TempString += OutputData[i].Pos[2] + "  ";
                    TempString += OutputData[i].Pos[3] + "  ";
                    TempString += OutputData[i].Pos[4] + "  ";
                    TempString += OutputData[i].Pos[5] + "  ";
                    TempString += OutputData[i].Pos[6] + "  ";
                    TempString += OutputData[i].Pos[7] + "  ";
                    TempString += OutputData[i].Pos[8] + "  ";
                    TempString += OutputData[i].Pos[9] + "  ";
                    TempString += OutputData[i].Pos[10] + "  ";
                    TempString += OutputData[i].Pos[11] + "  ";
                    TempString += OutputData[i].Pos[12] + "  ";
                    TempString += OutputData[i].Pos[13] + "  ";
                    TempString += OutputData[i].Pos[14] + "  ";
                    TempString += OutputData[i].Pos[15] + "  ";
                    TempString += OutputData[i].Pos[16] + "  ";
                    TempString += OutputData[i].Pos[17] + "  ";
                    TempString += OutputData[i].Pos[18] + "  ";
                    TempString += OutputData[i].Pos[19] + "  ";
                    TempString += OutputData[i].Pos[20] + "  ";
                    TempString += OutputData[i].Pos[21] + "  ";
                    TempString += OutputData[i].Pos[22] + "  ";
                    TempString += OutputData[i].Pos[23] + "  ";
                    TempString += OutputData[i].Speed + "  ";
                    TempString += OutputData[i].Delay + "  ";
                    // Music state 2 writes the number as a high and a low byte (300 gives 1 and
                    // 44). States 3 and 4 write the markers 252 or 251 twice. Any other state
                    // writes no music fields.
                    if(OutputData[i].Music_State == 2)
                    {
                        TempString += (OutputData[i].Music_Number / 256) + "  ";
                        TempString += (OutputData[i].Music_Number % 256) + " ";
                    }
                    else if(OutputData[i].Music_State == 3)
                    {
                        TempString += 252 + "  ";
                        TempString += 252 + " ";
                    }
                    else if(OutputData[i].Music_State == 4)
                    {
                        TempString += 251 + "  ";
                        TempString += 251 + " ";
                    }
                    // Count resets at each new group, so each group's lines fill its buffer from
                    // slot 0.
                    OutPutString[w][Count] = TempString;
                    Count++;   
                }
            }
            // Groups are written in index order, not input order. A header with the group's name
            // comes before its lines, and reading the buffer stops at the first unused slot.
            for (int i = 0; i < MaxToGroup; i++)
            {
                if (GroutIsNotEmp[i] == true)
                {
                    int j = 0;
                    sw.WriteLine(String.Format("253  253  254  {0}", numToName[i]));
                    while (OutPutString[i][j] != null && OutPutString[i][j] != "")
                    {
                        sw.WriteLine(OutPutString[i][j]);
                        j++;
                    }
                }
                else
                {
                    sw.WriteLine("253  253  254  ");
                }
            }
            // A final bare header closes the list of groups.
            sw.WriteLine("253  253  254  ");
            sw.Close();
        }


        /// <summary>
        /// Returns one record per data line in file order. It fills numToName with one name per
        /// group, taking names in the order their headers appear.
        /// </summary>
        public static FlowChartContent.PosData[] SHRFileLoader(string filepath, out SortedDictionary<int, string> numToName)
        {
            StreamReader sr = new StreamReader(filepath);
            Collection<string> RawData = new Collection<string>();
            Collection<string> Names = new Collection<string>();
            Collection<int[]> OutputData1 = new Collection<int[]>();
            numToName = new SortedDictionary<int, string>();
            Queue<string> TempNames = new Queue<string>();
            int w = -1;
            while (sr.EndOfStream == false)
            {
                string TempString = sr.ReadLine();
                if (TempString.Length < 1)
                    continue;
                bool temp = false;//If it is a command not a ***  ***   ***.
                // Data lines begin with a space, matching the saver.
                if (TempString[0] == ' ')
                {
                    temp = true;
                }
                // A header with a name queues that name, taken as the last space-separated token.
                // A bare header reads ahead instead. If the next line is a header, the scan ends
                // and that header's name is queued if it has one. If the next line is data, its
                // group number is queued as text in place of a name, and that line is then parsed
                // below, because TempString now holds it.
                if (TempString.Contains("253  253  254  "))
                {
                    if (!TempString.Equals("253  253  254  "))
                    {
                        string[] Temp = TempString.Split(' ');
                        TempNames.Enqueue(Temp[Temp.Length - 1]);
                    }
                    else if (TempString.Equals("253  253  254  "))
                    {
                        while (temp == false && sr.EndOfStream == false)
                        {
                            TempString = sr.ReadLine();
                            if (TempString.Contains("253  253  254  "))
                            {
                                if (!TempString.Equals("253  253  254  "))
                                {
                                    string[] Temp = TempString.Split(' ');
                                    TempNames.Enqueue(Temp[Temp.Length - 1]);
                                }
                                break;
                            }
                            else  if (TempString[0] == ' ')
                            {
                                temp = true;
                                string[] Temp = TempString.Split(' ');
                                int x = 0;
                                int[] Temp2 = new int[35];
                                foreach (var Number in Temp)
                                {
                                    string TempNum = Number;
                                    if (TempNum != "")
                                    {
                                        Temp2[x] = int.Parse(TempNum);
                                        x++;
                                    }
                                }
                                TempNames.Enqueue(Temp2[2].ToString());//Ignore the name.
                            }
                        }
                    }

                }
                if (temp == true)
                {
                    // Splits on single spaces and skips the empty tokens between double spaces,
                    // filling up to 35 ints; fields not present stay 0. Layout: 2 is the group
                    // number, 3 the loop field, 4-6 the sign masks, 7-30 the magnitudes, 31 speed,
                    // 32 delay, and 33-34 music.
                    string[] Temp = TempString.Split(' ');
                    int x = 0;
                    int[] Temp2 = new int[35];
                    foreach (var Number in Temp)
                    {
                        string TempNum = Number;
                        if (TempNum != "")
                        {
                            Temp2[x] = int.Parse(TempNum);
                            x++;
                        }
                    }
                    OutputData1.Add(Temp2);
                    temp = false;
                }
            }
            sr.Close();
            FlowChartContent.PosData[] OutputData2 = new FlowChartContent.PosData[OutputData1.Count];
            int t = 0;
            int LoopTemp = 0;
            foreach (var RealData in OutputData1)
            {
                string TempString1 = RealData[4].ToString();
                string TempString2 = RealData[5].ToString();
                string TempString3 = RealData[6].ToString();
                if (TempString2.Length < 3)
                {
                    if (TempString2.Length == 2)
                        TempString2 = "0" + TempString2;
                    if (TempString2.Length == 1)
                        TempString2 = "00" + TempString2;
                }
                if (TempString3.Length < 3)
                {
                    if (TempString3.Length == 2)
                        TempString3 = "0" + TempString3;
                    if (TempString3.Length == 1)
                        TempString3 = "00" + TempString3;
                }
                int _01Args = int.Parse(TempString1);
                int _02Args = int.Parse(TempString2);
                int _03Args = int.Parse(TempString3);


                // Undoes the saver's sign masks: bit 7 - i of each mask negates the i-th value of
                // its block of eight. Example: a first mask of 144 has bits 7 and 4 set, so fields
                // 7 and 10 become negative.
                for (int i = 0; i < 8; i++)
                {
                    int Temp = _01Args & (int)Math.Pow(2, (7 - i));
                    if (Temp != 0)
                    {
                        RealData[7 + i] = RealData[7 + i] * -1;
                    }
                }
                for (int i = 0; i < 8; i++)
                {
                    int Temp = _02Args & (int)Math.Pow(2, (7 - i));
                    if (Temp != 0)
                    {
                        RealData[15 + i] = RealData[15 + i] * -1;
                    }
                }
                for (int i = 0; i < 8; i++)
                {
                    int Temp = _03Args & (int)Math.Pow(2, (7 - i));
                    if (Temp != 0)
                    {
                        RealData[23 + i] = RealData[23 + i] * -1;
                    }
                }
                // First pass over the loop field: above 128 marks a loop member with Loop_Time =
                // field - 128, a nonzero value below 128 marks a loop end, and 0 clears both
                // flags. The block further down overrides these for any nonzero field.
                if (RealData[3] != 0 && RealData[3] > 128)
                {
                    OutputData2[t].Loop_Time = RealData[3] - 128;
                    OutputData2[t].Is_Loop_End = false;
                }
                else if (RealData[3] != 0 && RealData[3] < 128)
                {
                    OutputData2[t].Loop_Time = RealData[3];
                    OutputData2[t].Is_Loop_Start = false;
                    OutputData2[t].Is_Loop_End = true;
                }
                else if (RealData[3] == 0)
                {
                    OutputData2[t].Is_Loop_Start = false;
                    OutputData2[t].Is_Loop_End = false;
                }

                OutputData2[t].Pos = new int[24];
                OutputData2[t].number = RealData[2];
                // A change of group number from the previous record takes the next queued name, so
                // names pair with groups in file order. A group number that returns after another
                // group would make Add throw on the duplicate key.
                if(w != OutputData2[t].number)
                {
                    w = OutputData2[t].number;                    
                    numToName.Add(w, TempNames.Dequeue());
                }
                for (int i = 0; i < 24; i++)
                {
                    OutputData2[t].Pos[i] = RealData[i + 7];
                }
                OutputData2[t].Speed = RealData[31];
                OutputData2[t].Delay = RealData[32];
                int Music_Num = -1;
                // Music decoding matches the saver. Two plain bytes give state 2 with number high
                // * 256 + low (1 and 44 give 300). 251 twice gives state 4 and 252 twice gives
                // state 3, both with number -1. A line written without music fields reads as 0, 0,
                // which gives state 2 with number 0.
                if(RealData[33] != 251 && RealData[34] != 251 && RealData[33] != 252 && RealData[34] != 252)
                {
                    Music_Num = RealData[33] * 256 + RealData[34];
                    OutputData2[t].Music_State = 2;
                }
                else if(RealData[33] == 251 && RealData[34] == 251)
                {
                    OutputData2[t].Music_State = 4;
                }
                else if(RealData[33] == 252 && RealData[34] == 252)
                {
                    OutputData2[t].Music_State = 3;
                }
                OutputData2[t].Music_Number = Music_Num;
                // Is_Loop_Start is set only when the previous record's loop field was not above
                // 128, so only the first record of a run counts as a start. Example: fields 131,
                // 131, 3 mark a start on the first record only and an end on the third, each with
                // Loop_Time 3.
                if (RealData[3] != 0)
                {
                    if (LoopTemp == 0)
                    {
                        OutputData2[t].Is_Loop_Start = true;
                    }
                    else
                    {
                        OutputData2[t].Is_Loop_Start = false;
                    }
                    if (RealData[3] < 128)
                    {
                        OutputData2[t].Is_Loop_End = true;
                        OutputData2[t].Loop_Time = RealData[3];
                    }
                    else
                    {
                        OutputData2[t].Is_Loop_End = false;
                        OutputData2[t].Loop_Time = RealData[3] - 128;
                    }

                }
                // LoopTemp holds the previous record's loop field while that field is above 128,
                // and 0 otherwise.
                if (RealData[3] > 128)
                {
                    LoopTemp = RealData[3];
                }
                else
                {
                    LoopTemp = 0;
                }
                t++;
            }

            // Returns a copy of the built array.
            FlowChartContent.PosData[] RealOutputData = new FlowChartContent.PosData[OutputData2.Length];
            OutputData2.CopyTo(RealOutputData, 0);
            return RealOutputData;
        }
    }

}
