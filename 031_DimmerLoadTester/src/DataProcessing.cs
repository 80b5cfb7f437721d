/*
 * Turns a raw byte buffer read from a dimmer load tester into shared static results.
 * AutotestProcessResult decodes the little-endian header words and sets the load type, warnings
 * and the allowed dimming modes. ProcessWaveform reloads the current waveform and peak for one
 * edge mode. CalcDoubleVal scales both into doubles, and GetMaxDevices then estimates how many
 * devices fit on the dimmer. PrintTestResult formats the recommended settings from that state and
 * from the clamped brightness limits. Every member is static, so every caller reads and writes the
 * same single copy, and each later step relies on the earlier ones having run.
 */
using System;
using System.Linq;
using System.Windows.Forms ;

namespace DimmerLoadTester
{
    /// <summary>
    /// Offsets and divisors that PrintMinMax applies to the brightness limits to turn them into
    /// on-time numbers.
    /// </summary>
    public class global_parameters
    {
        public static int offset_min = 12;
        public static int offset_max = 52;
        public static int coeff_min = 300;
        public static int coeff_max = 600;
        public static int extra_coeff_max = 5;

    }
    /// <summary>
    /// Static store shared by the whole program; fields written by one method are read as inputs by
    /// the others.
    /// </summary>
    static class DataManager
    {
        public static string TestResult = "";
        public static string Warnings = "";
        public static bool test_ok = false;
        public static bool trailing_allowed = false;
        public static bool leading_allowed = false;
        /// <summary>
        /// Sample buffer of 80 entries, filled from buffer byte 12 onward by ProcessWaveform and
        /// AutotestProcessResult and scaled by CalcDoubleVal.
        /// </summary>
        public static int[] Waveform = new int[80];
        public static int[] WaveformLinked = new int[80];
        public static int[] Waveform2 = new int[80];
        /// <summary>
        /// A sample must be above this value for AutotestProcessResult to treat a load as present.
        /// </summary>
        static int waveform_thr = 5;
        static int continue_analysis = 0;
        public static double small_load_coeff = 0;
        /// <summary>
        /// Together with small_load_delta this gives the open window from 21.0 to 22.5 that
        /// small_load_coeff must fall in before the sine-shape check runs.
        /// </summary>
        public static double small_load_value_CR = 21.75 ; 
        public static double small_load_delta = 0.75;
        public static bool small_load_wrng = false;
        public static string small_load_wrng_string = "";
        public static double[] SineWaveform = new double[80];
        public static int[] SineWaveform2 = new int[80];
        public static int[] SineCompare = new int[80];

        public static int MaxCurrentT = 0;
        public static double sqrt = 0;
        public static int max_point = 0;
        public static double[] WaveformD = new double[80];
        public static ushort CurrentT;
        public static ushort PowerT;
        public static ushort CurrentL;
        public static ushort PowerL;
        public static ushort Flags;
        public static int number_of_channels;
        public static e_load_types load_type = e_load_types.UNKNOWN;
        static bool min_set = false;
        static bool max_set = false;
        static int min_bright = 0;
        static int max_bright = 0;
        public static bool ModeLeading = false;
        /// <summary>
        /// Per-count scale factor, multiplied into every conversion in CalcDoubleVal.
        /// </summary>
        static double ADCbit_mv = 0.0008056640508584678;
        /// <summary>
        /// Assigned from float literals, so the double holds the float-rounded value rather than
        /// exactly 4.6 or 1.8.
        /// </summary>
        static double amp_coeff = 4.6f;
        static double final_coeff = 1.8f;
        public static double PeakCurrentD = 0;
        public static ushort PeakCurrent = 0;
        public static ushort PeakCurrentLink = 0;
        public static string warning_msg = "";

        /// <summary>
        /// Scales the samples and PeakCurrent into doubles. Samples get an extra factor of 8, the
        /// same factor ProcessWaveform uses to compare them with PeakCurrent. Only IND and RES skip
        /// final_coeff, so UNKNOWN and both capacitive types are multiplied by 1.8. Example:
        /// PeakCurrent 1000 gives about 3.50 for RES and about 6.31 for capacitive loads.
        /// </summary>
        public static void CalcDoubleVal()
        {
            if (load_type == e_load_types.IND || load_type == e_load_types.RES)
            {
                for (int i = 0; i < 80; i++)
                {
                    WaveformD[i] = Waveform[i] * 8.0f * ADCbit_mv / amp_coeff / 0.05f;
                }
                PeakCurrentD = ((double)PeakCurrent * ADCbit_mv / amp_coeff / 0.05f);
            }
            else
            {
                for (int i = 0; i < 80; i++)
                {
                    WaveformD[i] = Waveform[i] * 8.0f * ADCbit_mv / amp_coeff / 0.05f * final_coeff;
                }
                PeakCurrentD = ((double)PeakCurrent * ADCbit_mv / amp_coeff / 0.05f * final_coeff);
            }
        }

        /// <summary>
        /// Uses integer division. Example: min_bright 3900 gives 3900/300 − 12 = 1, and max_bright
        /// 55200 gives (92 − 52)/5 = 8. The clamped brightness ranges therefore map onto 1..40 and
        /// 1..8. An unset value of 0 gives a negative result, which is raised to 1.
        /// </summary>
        private static string PrintMinMax()
        {
            string res = "";
            int min, max;
            min = (min_bright / global_parameters.coeff_min - global_parameters.offset_min);
            max = ((max_bright / global_parameters.coeff_max - global_parameters.offset_max) / global_parameters.extra_coeff_max);
            if (min < 1) min = 1; else if (min > 40) min = 40;
            if (max < 1) max = 1; else if (max > 8) max = 8;
            res += "Minimum on time: " + min.ToString() + "\r\n";
            res += "Maximum on time: " + max.ToString() + "\r\n";
            return res;
        }
        /// <summary>
        /// Builds the settings text from load_type, ModeLeading and number_of_channels, so those
        /// must be set first. A mode the load type does not support is printed as ERROR, or as a
        /// suggestion for trailing-only capacitive loads. The relay line appears only when
        /// number_of_channels is exactly 2.
        /// </summary>
        public static string PrintTestResult()
        {
            string res = "";
            switch (load_type)
            {
                case e_load_types.RES:
                    res = "Type of load: RESISTIVE (INCANDESCENT - HALOGEN)\r\n\r\n";
                    res += "-----------------------\r\n";
                    res += "Expert Settings:\r\n";
                    if (!ModeLeading)
                        res += "Mode: TRAILING EDGE\r\n";
                    else
                        res += "Mode: ERROR!!!\r\n";
                    res += "Curve type: LINEAR\r\n";
                    res += PrintMinMax();
                    res += "Warming up: Suggested only for Incandescent loads (set timing directly proportionally to the power of the load)\r\n";
                    if (number_of_channels == 2)
                    {
                        res += "Relay management (if present): always off\r\n";
                    }
                    break;
                case e_load_types.IND:
                    res = "Type of load: INDUCTIVE (FERROMAGNETIC TRANSFORMER FOR INCANDESCENT - HALOGEN - LED)\r\n\r\n";
                    res += "-----------------------\r\n";
                    res += "Expert Settings:\r\n";
                    if (!ModeLeading)
                        res += "Mode:  ERROR!!!\r\n";
                    else
                        res += "Mode: LEADING EDGE\r\n";
                    res += "Curve type: LINEAR\r\n";
                    res += PrintMinMax();
                    res += "Warming up: Suggested only for Incandescent loads (set timing directly proportionally to the power of the load)\r\n";
                    if (number_of_channels == 2)
                    {
                        res += "Relay management (if present): always off\r\n";
                    }
                    break;
                case e_load_types.CAP_BOTH:
                    res = "Type of load: CAPACITIVE (LED BULBS or LED BALLAST or CFL)\r\n\r\n";
                    res += "-----------------------\r\n";
                    res += "Expert Settings:\r\n";
                    if (!ModeLeading)
                        res += "Mode: TRAILING EDGE\r\n";
                    else
                        res += "Mode: LEADING EDGE\r\n";
                    res += "Curve type: LOGARITHMIC\r\n";
                    res += PrintMinMax();
                    res += "Warming up: always off\r\n";
                    if (number_of_channels == 2)
                    {
                        res += "Relay management (if present): use for loads < 20W\r\n";
                    }
                    break;
                case e_load_types.CAP_TRAILING:
                    res = "Type of load: CAPACITIVE (LED BULBS or LED BALLAST or CFL)\r\n\r\n";
                    res += "-----------------------\r\n";
                    res += "Expert Settings:\r\n";
                    if (!ModeLeading)
                        res += "Mode: TRAILING EDGE\r\n";
                    else
                        res += "Mode: LEADING EDGE(SUGGESTED TRAILING!!!)\r\n";
                    res += "Curve type: LOGARITHMIC\r\n";
                    res += PrintMinMax();
                    res += "Warming up: always off\r\n";
                    if (number_of_channels == 2)
                    {
                        res += "Relay management (if present): use for loads < 20W\r\n";
                    }
                    break;
                case e_load_types.UNKNOWN:
                    // UNKNOWN returns only this line, with no settings and no min/max section.
                    res = "UNKNOWN LOAD TYPE - test error!!!!";
                    break;

            }
            return res;
        }
        /// <summary>
        /// Clamps to 34200..55200 so that PrintMinMax lands in 1..8. After clamping the value can
        /// never be 0, so any call marks the maximum as set.
        /// </summary>
        public static void SetMaxBrightness(int val)
        {
            max_bright = val;
            if (max_bright < 34200) max_bright = 34200;
            if (max_bright > 55200) max_bright = 55200;
            if (max_bright == 0) max_set = false; else max_set = true;
        }
        /// <summary>
        /// Clamps to 3900..15600, which maps to 1..40 in PrintMinMax. As with the maximum, any call
        /// leaves min_set true.
        /// </summary>
        public static void SetMinBrightness(int val)
        {
            min_bright = val;
            if (min_bright < 3900) min_bright = 3900;
            if (min_bright > 15600) min_bright = 15600;
            if (min_bright == 0) min_set = false; else min_set = true;
        }
        /// <summary>
        /// True only once both SetMinBrightness and SetMaxBrightness have been called.
        /// </summary>
        public static bool IsMaxMinSet()
        {
            if (max_set && min_set)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Resets only the verdict and the allowed modes. Waveforms, the text results and
        /// small_load_wrng keep their values.
        /// </summary>
        public static void invalidate()
        {
            test_ok = false;
            trailing_allowed = false;
            leading_allowed = false;
            load_type = e_load_types.UNKNOWN;
        }

        /// <summary>
        /// Clears the peaks and the two main sample buffers. Waveform2 and the sine buffers are
        /// left as they are.
        /// </summary>
        public static void CleanCurrentTestData()
        {
            PeakCurrent = 0;
            PeakCurrentLink = 0;
            for(int i=0;i<80;i++)
            {
                Waveform[i] = 0;
                WaveformLinked[i] = 0;
            }
        }

        /// <summary>
        /// Uses PeakCurrentD, so CalcDoubleVal must run first, and load_type from
        /// AutotestProcessResult. The per-unit current is the measured total divided by
        /// unit_under_test, which is expected to be at least 1. For UNKNOWN no case matches, and 0
        /// is returned.
        /// </summary>
        public static int GetMaxDevices(int unit_under_test,int watt_per_unit,bool is_leading)
        {
            double current_unit = 0;
            double res = 0;
            int intres;
            int refine;
            double _current;
            // Only the last matching message is kept. Within each case the over and under checks
            // cannot both be true.
            warning_msg = "";
            _current = PeakCurrentD;
            current_unit = _current / unit_under_test;
            switch (load_type)
            {
                case e_load_types.CAP_TRAILING:
                case e_load_types.CAP_BOTH:
                    if (is_leading)
                    {
                        // Leading-edge capacitive loads scale the per-unit current up with the
                        // unit count and wattage. Example: total 3.0 over 4 units of 10 W gives
                        // 0.75 × 1.045 = 0.784, and 9.5 / 0.784 ≈ 12.1.
                        current_unit = current_unit * (1.0f + ((unit_under_test - 1)*watt_per_unit * 0.0015f));
                        res = 9.5 / current_unit;
                        intres = (int)res;
                        // The result rounds up only when the fraction exceeds 0.7, so 12.1 stays
                        // 12 and 12.8 becomes 13.
                        if (res - intres > 0.7f)
                            res = intres + 1;
                        else
                            res = intres;
                        // A test with a single unit gets one extra device on top of the computed
                        // count.
                        if (unit_under_test == 1)
                            res = res + 1;
                        if (_current > 9.5)
                            warning_msg = "The power of the devices under test is higher than the allowed power!";
                        if (_current < 1.5)
                            warning_msg = "The load tested is too small, the result may be unprecise(up to 30% of error)";
                    
                    }
                    else
                    {
                        // The trailing-edge limit is 7.5 divided by the per-unit current, capped
                        // so that the total wattage stays at or below 250.
                        res = 7.5 / current_unit;
                        if (res * watt_per_unit > 250)
                        {
                            // Integer division by an int: with 30 W the cap is 8, not 8.33.
                            res = 250 / watt_per_unit;
                        }
                        intres = (int)res;
                        // Below 8 W an odd count is lowered by one to make it even. Example: 7
                        // becomes 6 and 50 stays 50.
                        if (watt_per_unit < 8)
                        {
                            refine = intres % 2;
                            if (refine != 0)
                            {
                                intres--;
                            }
                        }
                        res = intres;
                        if(_current > 7.5)
                            warning_msg = "The power of the devices under test is higher than the allowed power!";
                        if (_current < 1.5)
                            warning_msg = "The load tested is too small, the result may be unprecise(up to 30% of error)";


                    }
                    break;

                case e_load_types.IND:
                    // Inductive limit: if the total wattage exceeds 275, exactly one device is
                    // subtracted, with no loop, before the final rounding.
                    res = 2.20f / current_unit;
                    if (res * watt_per_unit > 275)
                    {
                        res--;
                    }
                    if (_current > 2.2f)
                        warning_msg = "The power of the devices under test is higher than the allowed power!";
                    break;
                case e_load_types.RES:
                    // Resistive limit: same pattern as the inductive case, with 2.9 and 325 W.
                    res = 2.90f / current_unit;
                    if (res * watt_per_unit > 325)
                    {
                        res--;
                    }
                    if (_current > 2.9f)
                        warning_msg = "The power of the devices under test is higher than the allowed power!";
                    break;
            }

            // Math.Round with default midpoint handling rounds a .5 to the even neighbour, so 2.5
            // becomes 2.
            res = Math.Round(res, 0);
            return (int)res;
        }

        /// <summary>
        /// Reloads PeakCurrent from little-endian bytes 2–3 and the samples from byte 12. Trailing
        /// mode reads 60 bytes into samples 0..59 and zeroes the rest. Leading mode skips 20 bytes
        /// and reads bytes 32..91 into samples 20..79, so the buffer must reach byte 91. Both
        /// fields are overwritten even when the check fails.
        /// </summary>
        public static bool ProcessWaveform(byte[] mem_buff, bool is_leading)
        {
            double diff = 0;
            double min = 0;
            int max = 0;
            int mem_buff_index = 2;
            PeakCurrent = mem_buff[mem_buff_index + 1];
            PeakCurrent <<= 8;
            PeakCurrent += mem_buff[mem_buff_index];
            mem_buff_index = 12;
            if (!is_leading)
            {
                for (int i = 0; i < 60; i++)
                {
                    Waveform[i] = mem_buff[mem_buff_index];
                    mem_buff_index++;
                }
                for (int i = 60; i < 80; i++)
                {
                    Waveform[i] = 0;
                }

            }
            else
            {
                for (int i = 0; i < 20; i++)
                {
                    Waveform[i] = 0;
                    mem_buff_index++;
                }
                for (int i = 20; i < 80; i++)
                {
                    Waveform[i] = mem_buff[mem_buff_index];
                    mem_buff_index++;
                }
            }
            if (!is_leading)
            {
                for (int i = 77; i < 80; i++)
                {
                    Waveform[i] = 0;
                }
            }
            // Checks that the largest sample times 8 agrees with the reported peak. The tolerance
            // is 10% of whichever of the two is larger, held in min. Example: max 120 gives 960
            // against a peak of 1000. The difference is 40, below 100, so the check returns true.
            max = Waveform.Max();
            diff = max * 8 - PeakCurrent;
            min = (diff > 0) ? max * 8 : PeakCurrent;
            if (Math.Abs(diff) >= (min / 10.0f))
            {
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// With wave_only set, only the two text results are cleared and nothing is decoded.
        /// Otherwise it reads five little-endian words from bytes 2..11, classifies the load from
        /// the Flags bits and appends to TestResult and Warnings.
        /// </summary>
        public static void AutotestProcessResult(byte[] mem_buff,bool wave_only)
        {
            Warnings = "";
            TestResult = "";
            int mem_buff_index = 0;
            if(!wave_only)
            {
                mem_buff_index=2;
                CurrentT=mem_buff[mem_buff_index+1];
                CurrentT<<=8;
                CurrentT+=mem_buff[mem_buff_index];
                mem_buff_index+=2;
                PowerT=mem_buff[mem_buff_index+1];
                PowerT<<=8;
                PowerT+=mem_buff[mem_buff_index];
                mem_buff_index+=2;
                CurrentL=mem_buff[mem_buff_index+1];
                CurrentL<<=8;
                CurrentL+=mem_buff[mem_buff_index];
                mem_buff_index+=2;
                PowerL=mem_buff[mem_buff_index+1];
                PowerL<<=8;
                PowerL+=mem_buff[mem_buff_index];
                mem_buff_index+=2;
                Flags=mem_buff[mem_buff_index+1];
                Flags<<=8;
                Flags+=mem_buff[mem_buff_index];
                mem_buff_index += 2;
                
                //comparison between power and current is used for small loads ,LED bulbs with very low dead time current(transformer)
                small_load_coeff = (double)PowerT * 98 / (double)CurrentT;


                
                mem_buff_index = 12;
                // Copies samples only until the first one above the threshold and then breaks.
                // Later entries keep their earlier values. The break leaves continue_analysis at
                // 1.
                for (int i=0;i<80;i++)
                {
                    continue_analysis=0;
                    Waveform[i]=mem_buff[mem_buff_index + i];
                    if (Waveform[i] > waveform_thr)
                    {
                        continue_analysis = 1;
                        break; 
                    }
                }
                if(continue_analysis == 0)
                {
                    load_type = e_load_types.UNKNOWN;
                    TestResult += "No load type detected\r\n";
                    Warnings += "THE LOAD IS TOO SMALL, INCREASE THE LOAD AND REPEAT THE TEST\r\n";
                }
                else
                {

                    
                    // Flag bits are tested in the order 2, 4, 8, 16, and the first one set decides
                    // the type. Example: Flags 0x0A is classed as CAP_TRAILING even though bit 8
                    // is also set.
                    if ((Flags & 2) != 0)
                    {
                        load_type = e_load_types.CAP_TRAILING;
                        TestResult += "Load type detected: CAPACITIVE TRAILING (LED BULBS or LED BALLAST)\r\n";
                        trailing_allowed = true;
                        leading_allowed = false;
                        if ((Flags & 1) != 0) Warnings += "OVERVOLTAGE DETECTED\r\n";
                        if ((Flags & 0x4000) != 0) Warnings += "OVER CURRENT ONT TRAILING TEST\r\n";
                        if ((Flags & 0x8000) != 0) Warnings += "POWER EXCEDE LIMITS\r\n";
                        if (CurrentT < 40) 
                        {
                            Warnings += "THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT\r\n";
                        }
                    }
                    else if ((Flags & 4) != 0)
                    {
                        load_type = e_load_types.CAP_BOTH;
                        trailing_allowed = true;
                        leading_allowed = true;
                        TestResult += "Load type detected: CAPACITIVE LEADING (LED BULBS or LED BALLAST)\r\n";
                        if ((Flags & 1) != 0) Warnings += "OVERVOLTAGE DETECTED\r\n";
                        if ((Flags & 0x4000) != 0) Warnings += "OVER CURRENT ONT TRAILING TEST\r\n";
                        if ((Flags & 0x2000) != 0) Warnings += "OVER CURRENT ONT LEADING TEST\r\n";
                        if ((Flags & 0x8000) != 0) Warnings += "POWER EXCEDE LIMITS\r\n";
                        if (CurrentT < 40)
                        {
                            Warnings += "THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST\r\n";
                        }

                        // Runs only when small_load_coeff falls inside the window, testing whether
                        // the waveform after its peak looks like a plain half sine, as a resistive
                        // load would.
                        if (small_load_coeff > small_load_value_CR - small_load_delta && small_load_coeff < small_load_value_CR + small_load_delta) //only if the CR option is avaliable (power is not too high)
                        {
                            mem_buff_index = 12;
                            MaxCurrentT=0;
                            sqrt = 0;
                            small_load_wrng = false;
                            // Finds the first highest sample. The strict comparison keeps the
                            // earliest index on ties.
                            for(int i=0;i<80;i++)
                            {
                                if(mem_buff[mem_buff_index+i] > MaxCurrentT)
                                {
                                    MaxCurrentT=mem_buff[mem_buff_index+i];
                                    max_point = i;
                                }
                            }
                            // Compares samples from the peak onward with a half sine of the peak's
                            // height. It also rewrites Waveform over that range. The RMS error is
                            // taken over the 80 − max_point compared samples.
                            for (int i = max_point; i < 80; i++)
                            {
                                SineWaveform[i] = MaxCurrentT * Math.Sin(Math.PI * (i+1) / 80);
                                Waveform[i] = mem_buff[mem_buff_index + i];
                                double difference = Math.Pow(SineWaveform[i] - Waveform[i], 2);
                                sqrt = sqrt + difference;
                            }
                            sqrt = Math.Sqrt(sqrt / (80-max_point));
                            // An RMS error of 4.5 or less means the shape is close to a sine. The
                            // caller can then offer to switch to resistive through small_load_wrng
                            // and its message.
                            if (sqrt<=4.5)
                            {
                                if (CurrentT >= 40)
                                {
                                    Warnings += "THE LOAD IS SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST\r\n";
                                }
                                
                                small_load_wrng_string = "The result is CAPACITIVE LEADING but a more accurate analysis of the data suggest that the load may be RESISTIVE. Do you want to proceed as RESISTIVE?";
                                small_load_wrng = true;

                            }
                        
                        }

                    }
                    else if ((Flags & 8) != 0)
                    {
                        load_type = e_load_types.RES;
                        trailing_allowed = true;
                        leading_allowed = false;
                        TestResult += "Load type detected: RESISTIVE (INCANDESCENT HALOGEN)\r\n";
                        if ((Flags & 1) != 0) Warnings += "OVERVOLTAGE DETECTED\r\n";
                        if ((Flags & 0x4000) != 0) Warnings += "OVER CURRENT ONT TRAILING TEST\r\n";
                        if ((Flags & 0x2000) != 0) Warnings += "OVER CURRENT ONT LEADING TEST\r\n";
                        if ((Flags & 0x8000) != 0) Warnings += "POWER EXCEDE LIMITS\r\n";
                        if (CurrentT < 40) 
                        {
                            Warnings += "THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST\r\n";
                        }

                        // test for high power capacitive detected as RES

                        for (int i = 0; i < 16; i++)
                        {
                            SineWaveform[i] = 0;
                            Waveform2[i] = 0;
                        }
                        
                        // mem_buff_index is still 12 here, so samples 16..79 come from bytes
                        // 28..91 and the first 16 stay zero.
                        int max=0;
                        for(int i=16;i<80;i++)
                        {
                            Waveform2[i] = mem_buff[mem_buff_index + i];
                            if(max<Waveform2[i])
                                max=Waveform2[i];
                        }
                        
                        // The reference sine uses the same peak height, starting at sample 16. It
                        // is zero wherever the measured sample is 2 or less, so gaps in conduction
                        // are not counted as error.
                        for(int i=16;i<80;i++)
                        {
                            if(Waveform2[i]>2)
                                SineWaveform2[i] = (int)(max * Math.Sin(Math.PI * (i-15) / 80));
                            else
                                SineWaveform2[i] = 0;
                        }
                        int maxdif=0;
                        // Only samples 0..49 are compared. Below 16 both buffers are zero, because
                        // SineWaveform2 is never written there.
                        for(int i = 0; i < 50; i++)
                        {
                            SineCompare[i] = Math.Abs(SineWaveform2[i] - Waveform2[i]);
                            if (maxdif < SineCompare[i]) maxdif = SineCompare[i];
                        }
                        // If the worst deviation exceeds a fifth of the peak (integer division:
                        // peak 100 gives 20), the shape is taken as non-sinusoidal. A capacitive
                        // reading is then offered instead.
                        if (maxdif > max/5)
                        {
                            if (CurrentT >= 40)
                            {
                                Warnings += "THE LOAD IS SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST\r\n";
                            }
                            
                            small_load_wrng_string = "The result is RESISTIVE but a more accurate analysis of the data suggest that the load may be CAPACITIVE. Do you want to proceed as CAPACITIVE(LED)?";
                            small_load_wrng = true;
                            
                        }
                        
                    }
                    else if ((Flags & 16) != 0)
                    {
                        load_type = e_load_types.IND;
                        trailing_allowed = false;
                        leading_allowed = true;
                        TestResult += "Load type detected: INDUCTIVE (FERROMAGNETIC TRANSFORMER)\r\n";
                        if ((Flags & 0x4000) != 0) Warnings += "OVER CURRENT ONT TRAILING TEST\r\n";
                        if ((Flags & 0x2000) != 0) Warnings += "OVER CURRENT ONT LEADING TEST\r\n";
                        if ((Flags & 0x8000) != 0) Warnings += "POWER EXCEDE LIMITS\r\n";
                        // The inductive type alone checks CurrentL instead of CurrentT and does
                        // not report overvoltage.
                        if (CurrentL < 40) 
                        {
                            Warnings += "THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT\r\n";
                        }
                        
                    }
                    else
                    {
                        load_type = e_load_types.UNKNOWN;
                        TestResult += "No load type detected\r\n";
                        // Shows a modal dialog and returns before test_ok is set.
                        MessageBox.Show("The data received are inconsistent, please repeate the test.");
                        return;
                    }
                    // Reached for the four recognised types. In the no-load path test_ok is left
                    // unchanged.
                    test_ok = true;
                }

            }
            else
            {
                mem_buff_index = 12;
            }
        }
    }

}
