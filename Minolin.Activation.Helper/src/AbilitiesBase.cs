/*
 * Base for typed ability flags; derived classes read entries of the array that
 * ActivationHelper.GetAbilitiesLimitations fills.
 */
namespace Minolin.Activation.Helper
{
    public abstract class AbilitiesBase
    {
        internal bool[] AbilitiesInternal;
        protected bool this[int index]
        {
            get { return AbilitiesInternal[index]; }
        }
    }
}
