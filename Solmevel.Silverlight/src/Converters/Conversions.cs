/*
 * Declares two enums: arithmetic operator kinds and the Boolean or String conversion kinds.
 */
using System;
using System.Windows;

namespace Solmevel.Silverlight.Converters
{
    public enum OperatorType
    {
        Add,
        Multi,
        Sub,
        SubRev,
        Div,
        DivRev
    }
    public enum ConversionType
    {
        Boolean,
        String
    }
}
