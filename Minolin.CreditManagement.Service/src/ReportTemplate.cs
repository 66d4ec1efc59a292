/*
 * Describes a printable receipt as labelled sections, each pairing a caption and a value with a
 * font, plus a footer of reservation details and an optional logo. Measure combines the measured
 * sizes of selected sections into one overall size for drawing with a Graphics object. The
 * Generate methods instead build plain-text receipts from 40-column lines joined by "\n". Each
 * Generate method fixes which sections appear and in what order, and pads every line through
 * Alignment. The template and its section classes are marked serializable, which BinaryFormatter
 * requires.
 */
using System;
using System.Collections.Generic;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.Service
{
    [Serializable]
    public class ReportTemplate
    {
        /// <summary>
        /// One receipt line: a fixed caption in Title followed by the variable text in Value.
        /// </summary>
        [Serializable]
        public class ReportSection
        {
            public string FontName { get; set; }
            public float FontSize { get; set; }
            public string Title { get; set; }
            public string Value { get; set; }

            /// <summary>
            /// A new Font is built from FontName and FontSize on every call.
            /// </summary>
            public System.Drawing.Font GetFont()
            {
                return new System.Drawing.Font(FontName, FontSize);
            }
            /// <summary>
            /// Caption and value are measured together as a single string, so the width covers the
            /// whole printed line.
            /// </summary>
            public System.Drawing.SizeF Measure(System.Drawing.Graphics g)
            {
                return g.MeasureString(Title + Value, GetFont());
            }
        }
        /// <summary>
        /// Footer line of four reservation fields, always drawn in the same font.
        /// </summary>
        [Serializable]
        public class FooterSection
        {
            /// <summary>
            /// Each instance gets its own Tahoma 20 font, shared by Measure and GetFont.
            /// </summary>
            System.Drawing.Font prvFont = new System.Drawing.Font("Tahoma", 20f);
            public string ReserveID { get; set; }
            public string PrintCount { get; set; }
            public string DeviceNo { get; set; }
            public string ReserveTypeName { get; set; }

            /// <summary>
            /// Width is the sum of the four fields measured one by one, without the " - "
            /// separators that GetValue inserts. Height comes from ReserveID alone.
            /// </summary>
            public System.Drawing.SizeF Measure(System.Drawing.Graphics g)
            {
                return new System.Drawing.SizeF(
                    g.MeasureString(ReserveID, prvFont).Width +
                    g.MeasureString(DeviceNo, prvFont).Width +
                    g.MeasureString(PrintCount, prvFont).Width +
                    g.MeasureString(ReserveTypeName, prvFont).Width,
                    g.MeasureString(ReserveID, prvFont).Height
                    );
            }
            /// <summary>
            /// Joins the fields in this order: ReserveID, PrintCount, DeviceNo, ReserveTypeName.
            /// For example "12", "1", "3", "A" gives "12 - 1 - 3 - A".
            /// </summary>
            public string GetValue()
            {
                return string.Format("{0} - {1} - {2} - {3}", ReserveID, PrintCount, DeviceNo, ReserveTypeName);
            }

            public System.Drawing.Font GetFont()
            {
                return prvFont;
            }
        }
        /// <summary>
        /// Only the sections used by Measure, GenerateReportString and GenerateBuffetFactorString
        /// are created here, each with a Persian caption and a null Value. FromCard, ToCard,
        /// ToCustomer, the transfer, charge and credit sections, the buffet list and Logo stay null
        /// until a caller assigns them.
        /// </summary>
        public ReportTemplate()
        {

            Date = new ReportSection() { Title = "تاریخ:" };
            // Title gets no caption because only its Value is printed.
            Title = new ReportSection();
            ItemName = new ReportSection() { Title = "نام آیتم:" };
            ItemType = new ReportSection() { Title = "نوع آیتم:" };
            ItemDuration = new ReportSection() { Title = "مدت استفاده:" };
            Price = new ReportSection() { Title = "مبلغ:" };
            Discount = new ReportSection() { Title = "تخفیف:" };
            RemainingCount = new ReportSection() { Title = "دفعات مانده:" };
            ExpireDate = new ReportSection() { Title = "انقضا:" };
            UsedCount = new ReportSection() { Title = "دفعات استفاده شده:" };
            RemainingCredit = new ReportSection() { Title = "اعتبار مانده:" };
            UserFullName = new ReportSection() { Title = "نام کاربر:" };
            FromCustomer = new ReportSection() { Title = "نام مشتری:" };
            // Footer is always created, and Measure and the receipt methods use it without a null
            // check.
            Footer = new FooterSection();
        }
        public ReportSection Date { get; set; }
        public ReportSection Title { get; set; }
        public ReportSection ItemName { get; set; }
        public ReportSection ItemType { get; set; }
        public ReportSection ItemDuration { get; set; }
        public ReportSection Price { get; set; }
        public ReportSection Discount { get; set; }
        public ReportSection RemainingCredit { get; set; }
        public ReportSection ExpireDate { get; set; }
        public ReportSection UsedCount { get; set; }
        public ReportSection RemainingCount { get; set; }
        public FooterSection Footer { get; set; }
        public System.Drawing.Image Logo { get; set; }
        public bool IsLargePrint { get; set; }
        public ReportSection UserFullName { get; set; }
        public ReportSection FromCard { get; set; }
        public ReportSection ToCard { get; set; }
        public ReportSection FromCustomer { get; set; }
        public ReportSection ToCustomer { get; set; }
        public ReportSection TransferAmount { get; set; }
        public ReportSection TransferCreditAmount { get; set; }
        public ReportSection TransferExpireDate { get; set; }
        public ReportSection ChargeAmount { get; set; }
        public ReportSection GiftChargeAmount { get; set; }
        public ReportSection CreditAmount { get; set; }
        public ReportSection CreditExpireDate { get; set; }
        public ReportSection GiftCreditAmount { get; set; }
        public ReportSection GiftCreditExpireDate { get; set; }
        /// <summary>
        /// Rows for the item table in GenerateBuffetFactorString. When it is null, the whole table,
        /// header included, is left out.
        /// </summary>
        public List<PrintableBuffetPurchaseDetail> BuffetPurchaseDetailsList { get; set; }
        /// <summary>
        /// Any section that is null counts as zero size. Logo and Title are added width to width
        /// and height to height, so a 100x50 logo with an 80x20 title counts as 180x70.
        /// </summary>
        public System.Drawing.SizeF Measure(System.Drawing.Graphics g)
        {
            var sizeDate = new System.Drawing.SizeF();
            if (Date != null)
            {
                sizeDate = Date.Measure(g);
            }

            var sizeLogoTitle = new System.Drawing.SizeF();
            if (Logo != null)
            {
                sizeLogoTitle.Width = Logo.Width;
                sizeLogoTitle.Height = Logo.Height;
            }
            if (Title != null)
            {
                sizeLogoTitle += Title.Measure(g);
            }

            var sizeDiscount = new System.Drawing.SizeF();
            if (Discount != null)
            {
                sizeDiscount = Discount.Measure(g);
            }

            var sizeExpireDate = new System.Drawing.SizeF();
            if (ExpireDate != null)
            {
                sizeExpireDate = ExpireDate.Measure(g);
            }
            var sizeOldRemaining = new System.Drawing.SizeF();
            if (RemainingCount != null)
            {
                sizeOldRemaining = RemainingCount.Measure(g);
            }

            var sizeNewRemaining = new System.Drawing.SizeF();
            if (RemainingCredit != null)
            {
                sizeNewRemaining = RemainingCredit.Measure(g);
            }

            var sizeCount = new System.Drawing.SizeF();
            if (UsedCount != null)
            {
                sizeCount = UsedCount.Measure(g);
            }

            var sizeItemName = new System.Drawing.SizeF();
            if (ItemName != null)
            {
                sizeItemName = ItemName.Measure(g);
            }
            var sizePrice = new System.Drawing.SizeF();
            if (Price != null)
            {
                sizePrice = Price.Measure(g);
            }

            // Footer is measured without a null check, so it must not be null here.
            var sizeFooter = Footer.Measure(g);

            // Width is the widest of Date, Logo+Title, Discount, ExpireDate, RemainingCount,
            // RemainingCredit, UsedCount, ItemName, Price and Footer. Height sets Date against
            // Logo+Title, takes the taller of the two, then adds Discount, ExpireDate,
            // RemainingCount, UsedCount, ItemName, Price and Footer plus a 15-unit margin.
            return new System.Drawing.SizeF(Math.Max(Math.Max(Math.Max(Math.Max(sizeDate.Width, sizeLogoTitle.Width), Math.Max(sizeDiscount.Width, sizeExpireDate.Width)), Math.Max(Math.Max(sizeOldRemaining.Width, sizeNewRemaining.Width), Math.Max(sizeCount.Width, sizeItemName.Width))), Math.Max(sizePrice.Width, sizeFooter.Width)),
                Math.Max(sizeDate.Height, sizeLogoTitle.Height) + sizeDiscount.Height + sizeExpireDate.Height + sizeOldRemaining.Height + sizeCount.Height + sizeItemName.Height + sizePrice.Height + sizeFooter.Height + 15);
        }
        /// <summary>
        /// Builds the usage receipt. Sections that are null are skipped, but a section that is
        /// present must have a non-null Value wherever it is trimmed or passed straight to
        /// Alignment, or the call throws. Long rules are centred and short rules are padded on the
        /// right.
        /// </summary>
        public string GenerateReportString(bool isReplica)
        {
            var rString = string.Empty;
            var newLine = "\n";

            if (Title != null)
            {
                rString += Alignment(Title.Value, AlignmentText.Center) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (Date != null)
            {
                // Date and Title values are not trimmed, unlike the item fields below.
                rString += Alignment(Date.Title + Date.Value, AlignmentText.Center) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (ItemName != null)
            {
                rString += Alignment(ItemName.Title + ItemName.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("____________________", AlignmentText.RightAlign) + newLine;
            }

            if (ItemType != null)
            {
                rString += Alignment(ItemType.Title + ItemType.Value.Trim(), AlignmentText.RightAlign) + newLine;
            }
            // The duration line, with its short rule above it, prints only when it has a value.
            // Otherwise only the long rule closes the item block.
            if (ItemDuration != null && !string.IsNullOrEmpty(ItemDuration.Value))
            {
                rString += Alignment("____________________", AlignmentText.RightAlign) + newLine;
                rString += Alignment(ItemDuration.Title + ItemDuration.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            else
            {
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }

            if (Price != null)
            {
                rString += Alignment(Price.Title + Price.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("____________________", AlignmentText.RightAlign) + newLine;
            }
            if (Discount != null)
            {
                rString += Alignment(Discount.Title + Discount.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("____________________", AlignmentText.RightAlign) + newLine;
            }
            if (RemainingCredit != null)
            {
                rString += Alignment(RemainingCredit.Title + RemainingCredit.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }

            if (ExpireDate != null)
            {
                rString += Alignment(ExpireDate.Title + ExpireDate.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (UsedCount != null)
            {
                rString += Alignment(UsedCount.Title + UsedCount.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("____________________", AlignmentText.RightAlign) + newLine;
            }
            if (RemainingCount != null)
            {
                rString += Alignment(RemainingCount.Title + RemainingCount.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            rString.Remove(rString.Length - 3, 2);
            // The closing rule and the footer are always added, whatever sections came before.
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;

            rString += Alignment(Footer.GetValue(), AlignmentText.Center) + newLine;
            // When isReplica is true, a fixed Persian marker line is appended with no padding.
            if (isReplica)
            {
                rString += "المثنی" + newLine;
            }
            return rString;

        }
        /// <summary>
        /// Builds the buffet purchase receipt. It has the same header as GenerateReportString, then
        /// the user and customer names, the item table, the total, the remaining credit and the
        /// expiry date. UserFullName and FromCustomer are used without a null check. Because they
        /// are concatenated, a null Value there prints only the caption.
        /// </summary>
        public string GenerateBuffetFactorString(bool isReplica)
        {
            var rString = string.Empty;
            var newLine = "\n";

            if (Title != null)
            {
                rString += Alignment(Title.Value, AlignmentText.Center) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (Date != null)
            {
                rString += Alignment(Date.Title + Date.Value, AlignmentText.Center) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (ItemName != null)
            {
                rString += Alignment(ItemName.Title + ItemName.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            rString += Alignment(UserFullName.Title + UserFullName.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(FromCustomer.Title + FromCustomer.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            if (BuffetPurchaseDetailsList != null)
            {
                // Column header for the item table. It is padded as one line of text, not split
                // into columns.
                rString += Alignment(" نام آیتم          قیمت واحد        تعداد ", AlignmentText.Center) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
                foreach (var detail in BuffetPurchaseDetailsList)
                {
                    // Each row is name padded to 17, two spaces, unit price padded to 16, two
                    // spaces, count padded to 5, which is 42 characters. That is past the
                    // 40-column width, so RightAlign adds no padding. PadRight never truncates, so
                    // long names push the later columns right.
                    rString += Alignment(detail.BuffetItemName.PadRight(17) + "  " + detail.UnitPrice.ToString().PadRight(16) + "  " + detail.ItemCount.ToString().PadRight(5), AlignmentText.RightAlign) + newLine;
                }
            }
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            if (Price != null)
            {
                // The total uses its own fixed Persian caption instead of Price.Title.
                rString += Alignment("مبلغ کل: " + Price.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (RemainingCredit != null)
            {
                rString += Alignment(RemainingCredit.Title + RemainingCredit.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            if (ExpireDate != null)
            {
                rString += Alignment(ExpireDate.Title + ExpireDate.Value.Trim(), AlignmentText.RightAlign) + newLine;
                rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            }
            rString.Remove(rString.Length - 3, 2);
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;

            rString += Alignment(Footer.GetValue(), AlignmentText.Center) + newLine;
            if (isReplica)
            {
                rString += "المثنی" + newLine;
            }
            return rString;

        }
        /// <summary>
        /// Builds the credit-transfer receipt with no null checks and no footer. Title, Date,
        /// UserFullName, FromCard, ToCard, FromCustomer, ToCustomer, TransferAmount,
        /// TransferCreditAmount and TransferExpireDate must all be set, and most of these are not
        /// created by the constructor. Values are concatenated without trimming, so a null Value
        /// prints only its caption.
        /// </summary>
        public string GenerateTrasferReportString(bool isReplica)
        {
            var rString = string.Empty;
            var newLine = "\n";
            rString += Alignment(Title.Value, AlignmentText.Center) + newLine;
            rString += Alignment(Date.Title + Date.Value, AlignmentText.Center) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;

            rString += Alignment(UserFullName.Title + UserFullName.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(FromCard.Title + FromCard.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(ToCard.Title + ToCard.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(FromCustomer.Title + FromCustomer.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(ToCustomer.Title + ToCustomer.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(TransferAmount.Title + TransferAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            rString += Alignment(TransferCreditAmount.Title + TransferCreditAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(TransferExpireDate.Title + TransferExpireDate.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            return rString;

        }
        /// <summary>
        /// Builds the charge receipt in the same unchecked way. Title, Date, UserFullName,
        /// FromCard, FromCustomer, ChargeAmount, GiftChargeAmount, CreditAmount, CreditExpireDate,
        /// GiftCreditAmount, GiftCreditExpireDate, TransferCreditAmount and TransferExpireDate must
        /// all be non-null before the call.
        /// </summary>
        public string GenerateChargeReportString(bool isReplica)
        {
            var rString = string.Empty;
            var newLine = "\n";
            rString += Alignment(Title.Value, AlignmentText.Center) + newLine;
            rString += Alignment(Date.Title + Date.Value, AlignmentText.Center) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;

            rString += Alignment(UserFullName.Title + UserFullName.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(FromCard.Title + FromCard.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(FromCustomer.Title + FromCustomer.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(ChargeAmount.Title + ChargeAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(GiftChargeAmount.Title + GiftChargeAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            rString += Alignment(CreditAmount.Title + CreditAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(CreditExpireDate.Title + CreditExpireDate.Value, AlignmentText.RightAlign) + newLine;

            rString += Alignment(GiftCreditAmount.Title + GiftCreditAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(GiftCreditExpireDate.Title + GiftCreditExpireDate.Value, AlignmentText.RightAlign) + newLine;

            rString += Alignment(TransferCreditAmount.Title + TransferCreditAmount.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment(TransferExpireDate.Title + TransferExpireDate.Value, AlignmentText.RightAlign) + newLine;
            rString += Alignment("________________________________________", AlignmentText.Center) + newLine;
            return rString;

        }
        /// <summary>
        /// Pads with half of what is left of 40 columns, using integer division, so a 10-character
        /// text gets 15 spaces. When leftAlign is true the spaces go before the text, otherwise
        /// after it. Text of 39 characters or more gets no padding.
        /// </summary>
        private string Alignment(string text, bool leftAlign)
        {
            var rString = string.Empty;
            var length = (40 - text.Length) / 2;
            for (int i = 0; i < length; i++)
            {
                rString += " ";
            }
            if (leftAlign)
            {

                rString += text;
            }
            else
            {
                rString = text + rString;
            }
            return rString;
        }

        /// <summary>
        /// LeftAlign returns the text unchanged. RightAlign adds trailing spaces up to 40 columns,
        /// so 10 characters become 40. Center adds only half the remaining width after the text, so
        /// 10 characters become 25. Text longer than 40 is never cut, and an unmatched Align value
        /// returns an empty string.
        /// </summary>
        private string Alignment(string text, AlignmentText Align = AlignmentText.LeftAlign)
        {
            var rString = string.Empty;
            // This goes negative for text longer than 40 characters, which makes both padding
            // loops run zero times.
            var length = (40 - text.Length);
            switch (Align)
            {
                case AlignmentText.LeftAlign:
                    rString += text;
                    break;
                case AlignmentText.RightAlign:
                    rString += text;
                    for (int i = 0; i < length; i++)
                    {
                        rString += " ";
                    }
                    break;
                case AlignmentText.Center:
                    rString += text;
                    for (int i = 0; i < length / 2; i++)
                    {
                        rString += " ";
                    }
                    break;
            }
            return rString;
        }
    }
}
