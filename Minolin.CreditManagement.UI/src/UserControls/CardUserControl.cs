/*
 * A WPF user control that shows a card's serial number and lets the user pick a card, either
 * through an RF reader dialog or a database search dialog. CardID is a two-way dependency
 * property. Setting it to a number starts an asynchronous server lookup by ID, and the completion
 * handler later writes the serial into the text box and CardSerial. Setting it to null clears the
 * text. Picking a card in either dialog sets the serial, then CardID, then raises CardChange with
 * that card. The socket client and the button bindings are created only outside design mode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using System.Windows.Data;
using Minolin.Presentation.Controls;
using System.Windows.Threading;
using Solmevel;
using System.IO.Ports;
using System.Collections.Concurrent;
using Solmevel.ServiceModel;
using Solmevel.Presentation;
namespace Minolin.CreditManagement.UI.UserControls
{
    /// <summary>
    /// Used for Card users
    /// used software wind  get or set Card from or to database or Rf Reader
    /// we define a new event CardChang with  this.CardChange += this.CardChang(sender,CardChangeEventArg) for programmers 
    /// </summary>
    /// <example>
    ///   <code>
    /// <UserControl xmlns:UserControls="clr-namespace:Minolin.CreditManagement.UI.UserControls;assembly=Minolin.CreditManagement.UI">
    ///     <UserControls:CardUserControl x:Name="uxCard" CardChange="CardChange"  ShowAssignCard="False" ShowDisableCard="False" EnableCardReader="True" />
    ///  </code>
    /// </example>
    public partial class CardUserControl : UserControl
    {
        /// <summary>
        /// CardID  Access to Id Card and can used definr binding 
        /// </summary>
        public static readonly DependencyProperty CardIDProperty = DependencyProperty.Register
                                        ("CardID", typeof(int?), typeof(CardUserControl), new FrameworkPropertyMetadata()
                                        {
                                          BindsTwoWayByDefault = true,
                                          DefaultValue = null,
                                          DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                          PropertyChangedCallback =  CardIDPropertyChanged 
        });

        /// <summary>
        /// Nullable with no metadata, so it starts as null. It is passed to both dialogs and is
        /// negated into the isAssigned filter of every lookup.
        /// </summary>
        public static readonly DependencyProperty ShowAssignCardProperty = DependencyProperty.Register(
                                               "ShowAssignCard", typeof(bool?), typeof(CardUserControl));
                                             

        public static readonly DependencyProperty ShowDisableCardProperty = DependencyProperty.Register(
                                                     "ShowDisableCard", typeof(bool?), typeof(CardUserControl));

        /// <summary>
        /// Defaults to true, so the read button stays enabled unless a consumer sets this to false.
        /// The constructor binds the button to it.
        /// </summary>
        public static readonly DependencyProperty EnableCardReaderProperty = DependencyProperty.Register(
                                                     "EnableCardReader", typeof(bool), typeof(CardUserControl),new PropertyMetadata(true));

        /// <summary>
        /// No default is given, so it starts false and the database button is disabled until a
        /// consumer sets it to true.
        /// </summary>
        public static readonly DependencyProperty EnableSearchProperty = DependencyProperty.Register(
                                                       "EnableSearch", typeof(bool), typeof(CardUserControl));

        /// <summary>
        /// Written by the lookup completion handler and by both dialog handlers. Nothing in this
        /// control reads it back.
        /// </summary>
        public static readonly DependencyProperty CardSerialProperty = DependencyProperty.Register(
                                                       "CardSerial", typeof(string), typeof(CardUserControl));
      

        private static void ReserCard() { }

        /// <summary>
        /// WPF calls this only when CardID actually changes value. Null clears the shown serial at
        /// once. Any number starts a server lookup, and the serial appears only when
        /// prvClientSocket_GetCardsCompleted fires.
        /// </summary>
        private static void CardIDPropertyChanged(DependencyObject Obj,DependencyPropertyChangedEventArgs arg)
        {
            var cardcontrol = Obj as CardUserControl;
            if (arg.NewValue == null)
            {
                cardcontrol.uxSerialCard.Text = "";
            }
            else
            {
                cardcontrol.ChangeCardID((int)arg.NewValue);
            }
        }

      

        /// <summary>
        /// Backing delegate for the explicit CardChange event. It is raised with ?. so a pick with
        /// no subscribers does nothing.
        /// </summary>
        private EventHandler<CardChangeEventArg> prvCardChange;

        private ClientSocketClass prvClientSocket;

        public event EventHandler<CardChangeEventArg> CardChange
        {
            add { prvCardChange += value; }
            remove { prvCardChange -= value; }
        }

        /// <summary>
        /// Conrtauctor 
        /// </summary>
        public CardUserControl()
        {
            this.InitializeComponent();
            // In the designer no socket client exists and the buttons keep their default
            // IsEnabled. A CardID change there would have no client to call.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress,App.BindingOptions);
                this.prvClientSocket.GetCardsCompleted += this.prvClientSocket_GetCardsCompleted;
                var bindind1 = new Binding()
                {
                    Source=this,
                    Path = new PropertyPath(nameof(EnableCardReader))
                };
                this.uxReadCardButten.SetBinding(Button.IsEnabledProperty, bindind1);
                var bind2 = new Binding()
                {
                    Source = this,
                    Path =  new PropertyPath(nameof(EnableSearch))
                };
                this.uxDatabaseButten.SetBinding(Button.IsEnabledProperty,bind2);
            }
        }

        /// <summary>
        /// A transport error or a non-Ok result is ignored, so the text box keeps its previous
        /// value. When several cards match, only the first one's serial is used.
        /// </summary>
        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {

            if (e.Error == null)
            {
                if (e.Result == Result.Ok)
                {
                    if (e.Cards.Count > 0)
                    {
                        
                        this.CardSerial = this.uxSerialCard.Text = e.Cards.First().SerialNumber;
                    }
                    else
                    {
                        // Only the text box shows the not-found text. CardSerial keeps whatever
                        // value it had before.
                        this.uxSerialCard.Text = "not found";

                    }
                }
            }

        }

        
        private void uxReadCardButten_Click(object sender, RoutedEventArgs e)
        {
            // The reader dialog needs either a configured serial port or a default reader ID. It
            // tries the port first and falls back to the callback service with the default reader.
            if (string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort) && LocalSetting.Instance.DefaultReaderID == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا از طریق تنظیمات، کارتخوان پیش فرض یا پورت مربوط به کارتخوان RF را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                var ch = new ReadFormCardReaderWindow(this,this.ShowDisableCard,this.ShowAssignCard);
                if (ch.ShowDialog() == true)
                {
                    // The serial is set before CardID. If the new ID differs from the old one, the
                    // ID change starts another lookup that writes the serial again from the
                    // server. If the ID is the same, no lookup runs.
                    CardSerial = this.uxSerialCard.Text = ch.Card.SerialNumber;
                    this.CardID = ch.Card.ID;
                    this.prvCardChange?.Invoke(this, new CardChangeEventArg(ch.Card));
                }
            }

        }

        private void uxDatabaseButten_Click(object sender, RoutedEventArgs e)
        {
            var ch = new SearchCardFromDatabaseWindow(this,this.ShowDisableCard,this.ShowAssignCard);
            // Owner is set here so the search dialog belongs to this control's window.
            ch.Owner = Window.GetWindow(this);
            if (ch.ShowDialog() == true)
            {
                CardSerial = this.uxSerialCard.Text = ch.Card.SerialNumber;
           
                this.CardID = ch.Card.ID;
                this.prvCardChange?.Invoke(this, new CardChangeEventArg(ch.Card));

            }
        }

        private void ChangeCardID(int ID)
        {
           // The server filters are the negation of the Show flags, and null means no filter. For
           // example, ShowDisableCard = true sends status false, and ShowAssignCard = false sends
           // isAssigned true. The ID is passed as userState as well.
           this.prvClientSocket.GetCardsAsync(App.Token,cardID:ID, status: this.ShowDisableCard == null ? null : (bool?)!this.ShowDisableCard, isAssigned: this.ShowAssignCard == null ? null : (bool?)!this.ShowAssignCard, userState: ID);
        }

      

        public bool? ShowDisableCard
        {
            get { return (bool?)GetValue(ShowDisableCardProperty); }
            set { SetValue(ShowDisableCardProperty, value); }
        }

        public bool? ShowAssignCard
        {
            get { return (bool?)GetValue(ShowAssignCardProperty); }
            set { SetValue(ShowAssignCardProperty, value); }
        }

        public bool EnableSearch
        {
            get { return (bool)GetValue(EnableSearchProperty); }
            set { SetValue(EnableSearchProperty, value); }
        }

        public bool EnableCardReader
        {
            get { return (bool)GetValue(EnableCardReaderProperty); }
            set { SetValue(EnableCardReaderProperty, value); }
        }
 
         /// <summary>
         /// Card's ID nullable int
         /// </summary>
        public int? CardID
        {
            get { return (int?)GetValue(CardIDProperty); }
            set { SetValue(CardIDProperty, value); }
        }

        /// <summary>
        /// Card's Serial- string
        /// </summary>
        public string CardSerial
        {
            get { return (string)GetValue(CardSerialProperty); }
            set { SetValue(CardSerialProperty, value); }
        }

    }

    
    /// <summary>
    /// Carries the card chosen in either dialog to CardChange subscribers.
    /// </summary>
    public class CardChangeEventArg : EventArgs
    {
        public CardChangeEventArg(Card card)
        {
            this.Card = card;
        }
        public Card Card { get; set; }
    }
}
