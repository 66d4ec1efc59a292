namespace Minolin.Sdk.Welnebex
{
}
