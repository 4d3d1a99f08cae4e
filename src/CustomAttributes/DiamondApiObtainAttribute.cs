/*
 * Declares four parameterless attributes that have no fields; they carry no data, so any meaning
 * comes only from their presence on a member.
 */
using System;

namespace CustomAttributes
{
    public class DiamondApiObtainAttribute : Attribute
    {
        public DiamondApiObtainAttribute()
        {
        }
    }

    public class DiamondApiConsumeAttribute : Attribute
    {
        public DiamondApiConsumeAttribute()
        {
        }
    }

    public class PayByServerInterfaceAttribute : Attribute
    {
        public PayByServerInterfaceAttribute()
        {
        }
    }

    public class EmpireApiStarConsumeAttribute : Attribute
    {
        public EmpireApiStarConsumeAttribute()
        {
        }
    }
}
