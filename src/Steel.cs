/*
 * Maps a steel grade name and a plate thickness to design strengths, and holds elastic constants
 * shared by every grade. The constructor picks the grade block by exact string match. Inside a
 * block, the thickness checks are separate ifs rather than else-ifs, so each bracket that t
 * exceeds overwrites the previous one and the highest one wins. A value left unset in a higher
 * bracket keeps the value from the bracket below it.
 */
using System;

namespace obsaNex
{
    public class Steel
    {
        /// <summary>
        /// Static, so every Steel instance sees the same value, and setting it changes it for all
        /// grades at once.
        /// </summary>
        public static double ElasticModulus { get; set; }
        public static double Gamma { get; set; }
        public static double PoissonRatio { get; set; }

        public double Strength { get; set; }
        public double ShearStrength { get; set; }
        public double BucklingStress {  get; set; }
        /// <summary>
        /// Set as the square root of 235 divided by the grade's nominal strength, e.g. P355 gives
        /// sqrt(235/355) ≈ 0.814.
        /// </summary>
        public double Epsilon_k {  get; set; }
        /// <summary>
        /// Type is compared case-sensitively with ==, so a name that matches no block leaves all
        /// four instance values at 0.
        /// </summary>
        public Steel(string Type, int t)
        {
            #region Load Parameter
            if (Type=="P235")
            {
                Strength = 235; ShearStrength = 140;BucklingStress = 111;Epsilon_k = 1;
                // Thickness limits are exclusive, so t=16 stays in the base bracket. For example,
                // t=50 passes >16 and >40 but not >100, which ends at 215/125.
                if (t>16)
                {
                    Strength = 225;ShearStrength = 130;BucklingStress = 111;Epsilon_k = 1;
                }
                if (t>40)
                {
                    Strength = 215;ShearStrength = 125;BucklingStress = 111;Epsilon_k = 1;
                }
                // Only the strengths change here, so BucklingStress and Epsilon_k keep 111 and 1
                // from the bracket below.
                if (t>100)
                {
                    Strength = 205;ShearStrength = 120;
                }
            }
            if (Type == "Q235")
            {
                Strength=235;ShearStrength=98;Epsilon_k = 1;
            }
            if (Type=="P275" || Type=="Q275")
            {
                // sqrt(235/275) ≈ 0.924.
                Strength = 275; ShearStrength = 160; BucklingStress = 81; Epsilon_k = Math.Sqrt(235.0 / 275);
            }
            if (Type=="P355")
            {
                Strength = 355; ShearStrength = 200; BucklingStress = 68; Epsilon_k = Math.Sqrt(235.0/355);
                if (t > 16)
                {
                    Strength = 345; ShearStrength = 190; BucklingStress = 68; Epsilon_k = Math.Sqrt(235.0 / 355);
                }
                if (t>40)
                {
                    Strength = 335;ShearStrength = 180;BucklingStress = 68;Epsilon_k = Math.Sqrt(235.0/355);
                }
                if(t>63)
                {
                    Strength = 315; ShearStrength = 170;
                }
                // For example, t=90 first gets 315/170 from the >63 bracket, then this one lowers
                // Strength to 305 while ShearStrength stays 170.
                if(t>80)
                {
                    Strength = 305;
                }
                if(t>100)
                {
                    Strength = 295;
                }
            }
            if (Type=="P420")
            {
                Strength = 420;ShearStrength = 240;BucklingStress = 57;Epsilon_k = Math.Sqrt(235.0 / 420);
                if (t>16)
                {
                    Strength = 400; ShearStrength = 230;BucklingStress = 57; Epsilon_k = Math.Sqrt(235.0 / 420);
                }
                if (t > 40)
                {
                    Strength = 390; ShearStrength = 220; BucklingStress = 57; Epsilon_k = Math.Sqrt(235.0 / 420);
                }
                if (t > 63)
                {
                    Strength = 370; ShearStrength = 210;
                }
                if (t > 80)
                {
                    Strength = 355;
                }
                if (t > 100)
                {
                    Strength = 340;
                }
            }
            #endregion
        }
        /// <summary>
        /// Runs once, before the first instance is created or a static member is read, so the
        /// shared constants are set before any use.
        /// </summary>
        static Steel()
        {
            ElasticModulus = 206000;
            Gamma = 78.5;
            PoissonRatio = 0.30;
        }
    }
}
