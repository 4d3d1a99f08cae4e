/*
 * A marker attribute with no members that carries no data of its own.
 */
using System;

namespace CSV
{
    public class CrucialAttribute : Attribute
    {

    }

}
