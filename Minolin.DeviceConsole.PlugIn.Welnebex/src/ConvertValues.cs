/*
 * Extension methods that translate values from the Welnebex SDK into the plug-in service's own
 * enums. IdentificationType folds the many SDK credential combinations into a few coarse
 * categories. IdentificationMode maps each listed SDK mode to the service mode with the same name.
 * TrafficType turns a raw integer code into a traffic kind. None of them keeps state, and each
 * method returns a fallback value for inputs it does not list.
 */
namespace Minolin.DeviceConsole.PlugIn.Welnebex
{
	static class ConvertValues
	{
		/// <summary>
		/// The result depends only on whether PIN is part of the combination. Combinations built
		/// from card, password or template without PIN give CardAndTemplate, so OnlyPassword also
		/// maps there. Any combination that includes PIN gives CardAndTemplateAndPin, and OnlyPIN
		/// alone gives Pin. Unknown gives None. Any value that matches no listed case, such as an
		/// integer cast to the enum, gives Errornus.
		/// </summary>
		public static Service.PlugIn.DeviceIdentificationType IdentificationType(this Sdk.Welnebex.IdentificationType iden)
		{
			switch (iden)
			{
				case Sdk.Welnebex.IdentificationType.OnlyCard:
				case Sdk.Welnebex.IdentificationType.OnlyPassword:
				case Sdk.Welnebex.IdentificationType.CardAndPassword:
				case Sdk.Welnebex.IdentificationType.CardOrPassword:
				case Sdk.Welnebex.IdentificationType.OnlyTemplate:
				case Sdk.Welnebex.IdentificationType.TemplateAndCard:
				case Sdk.Welnebex.IdentificationType.TemplateOrCard:
				case Sdk.Welnebex.IdentificationType.TemplateOrPassword:
				case Sdk.Welnebex.IdentificationType.TemplateOrPasswordOrCard:
				case Sdk.Welnebex.IdentificationType.TemplateAndPasswordAndCard:
					return Service.PlugIn.DeviceIdentificationType.CardAndTemplate;
				case Sdk.Welnebex.IdentificationType.OnlyPIN:
					return Service.PlugIn.DeviceIdentificationType.Pin;
				case Sdk.Welnebex.IdentificationType.Unknown:
					return Service.PlugIn.DeviceIdentificationType.None;
				case Sdk.Welnebex.IdentificationType.PinOrTemplate:
				case Sdk.Welnebex.IdentificationType.PinAndTemplate:
				case Sdk.Welnebex.IdentificationType.CardAndPin:
				case Sdk.Welnebex.IdentificationType.CardOrPin:
				case Sdk.Welnebex.IdentificationType.TemplateAndPin:
				case Sdk.Welnebex.IdentificationType.TemplateOrPin:
				case Sdk.Welnebex.IdentificationType.TemplateAndCardOrPin:
				case Sdk.Welnebex.IdentificationType.PinAndTemplateAndCard:
				case Sdk.Welnebex.IdentificationType.CardAndPinAndTemplate:
				case Sdk.Welnebex.IdentificationType.CardAndTemplateOrPin:
					return Service.PlugIn.DeviceIdentificationType.CardAndTemplateAndPin;
				default:
					return Service.PlugIn.DeviceIdentificationType.Errornus;
			}
		}
		/// <summary>
		/// Each listed SDK mode maps to the service member of the same name. Every other SDK value,
		/// including members not listed here, becomes Undefined, so there is no way to tell an
		/// unlisted member apart from an invalid one.
		/// </summary>
		public static Service.PlugIn.IdentificationMode IdentificationMode(this Sdk.Welnebex.IdentificationMode mode)
		{
			switch (mode)
			{
				case Sdk.Welnebex.IdentificationMode.Card:
					return Service.PlugIn.IdentificationMode.Card;
				case Sdk.Welnebex.IdentificationMode.CardAndPassword:
					return Service.PlugIn.IdentificationMode.CardAndPassword;
				case Sdk.Welnebex.IdentificationMode.CardOrPassword:
					return Service.PlugIn.IdentificationMode.CardOrPassword;
				case Sdk.Welnebex.IdentificationMode.OnlyPassword:
					return Service.PlugIn.IdentificationMode.OnlyPassword;
				case Sdk.Welnebex.IdentificationMode.PasswordOrTemplate:
					return Service.PlugIn.IdentificationMode.PasswordOrTemplate;
				case Sdk.Welnebex.IdentificationMode.PasswordAndTemplate:
					return Service.PlugIn.IdentificationMode.PasswordAndTemplate;
				case Sdk.Welnebex.IdentificationMode.Template:
					return Service.PlugIn.IdentificationMode.Template;
				case Sdk.Welnebex.IdentificationMode.TemplateOrPassword:
					return Service.PlugIn.IdentificationMode.TemplateOrPassword;
				case Sdk.Welnebex.IdentificationMode.TemplateAndCardOrPassword:
					return Service.PlugIn.IdentificationMode.TemplateAndCardOrPassword;
				case Sdk.Welnebex.IdentificationMode.CardAndPIN:
					return Service.PlugIn.IdentificationMode.CardAndPIN;
				default:
					return Service.PlugIn.IdentificationMode.Undefined;
			}
		}


		/// <summary>
		/// Codes 0 and 1 both give Passage, and codes 2 to 6 each give a distinct type, for example
		/// 5 gives Order. Any other integer, such as 7 or -1, also gives Passage, so this
		/// conversion never reports bad input.
		/// </summary>
		public static Service.PlugIn.TrafficType TrafficType(this int mode)
		{
			switch (mode)
			{
				case 0:
					return Service.PlugIn.TrafficType.Passage;
				case 1:
					return Service.PlugIn.TrafficType.Passage;
				case 2:
					return Service.PlugIn.TrafficType.Exit;
				case 3:
					return Service.PlugIn.TrafficType.Start;
				case 4:
					return Service.PlugIn.TrafficType.Break;
				case 5:
					return Service.PlugIn.TrafficType.Order;
				case 6:
					return Service.PlugIn.TrafficType.CafeteriaOrder;
				default:
					return Service.PlugIn.TrafficType.Passage;
			}
		}
	}
}
