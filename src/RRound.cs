/*
 * Rounds amounts to multiples of a step. Load must run first, since a zero step makes the division
 * throw DivideByZeroException.
 */
using System;
using System.Globalization;

namespace MELDADEX.POP.BO
{
    #region RRound

    public class RRound
    {
        private decimal _step;

        public void Load(string sval)
        {
            _step = decimal.Parse(sval, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// With step 0.05, 1.025 is 20.5 steps, rounded away from zero to 21, giving 1.05. Rounding
        /// up 1.01 gives Ceiling(20.2) = 21, also 1.05.
        /// </summary>
        public decimal Calculate(decimal amount, bool roundUp)
        {
            decimal steps = amount / _step;
            return (roundUp ? Math.Ceiling(steps) : Math.Round(steps, MidpointRounding.AwayFromZero)) * _step;
        }
    }

    #endregion
}
