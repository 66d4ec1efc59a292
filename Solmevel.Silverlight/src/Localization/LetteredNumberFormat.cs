namespace Solmevel.Silverlight.Localization
{
    /// <summary>
    /// How LetterdNumber writes a number: Normal is the plain count; every other value gives the
    /// ordinal form, and Sequential also appends the ordinal suffix.
    /// </summary>
    public enum LetteredNumberFormat
    {
        Normal,
        Sequential,
        DateSequetial,
        MaleGrammerGender,
        Alphabetic,
        Ordinal,
        FeminineOrdinal
    }
}
