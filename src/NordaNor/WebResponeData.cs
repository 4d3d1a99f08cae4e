/*
 * The JSON reply for web payments; a code of 0 opens h5.
 */
using System;


namespace NordaNor
{
    public class WebResponeData
    {
        public Int32 code;
        public string h5 = string.Empty;
    }
}
