namespace Solmevel.Presentation.Markup
{
    /// <summary>
    /// The Solmevel name of Minolin.Presentation's NameIDPair (an ID with its display name).
    /// </summary>
    public class NameIDPair : Minolin.Presentation.Markup.NameIDPair
    {
        public NameIDPair(int id, string name) : base(id, name)
        {
        }
    }
}
