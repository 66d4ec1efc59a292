// Hand-written table adapters of ServiceDataSet (the designer-generated ones are not in the
// source): only the queries the service calls, T-SQL for SQL Server, every value a parameter.
// The schema they need is ServiceDataSet.sql.
using System;
using Minolin.CreditManagement.Service;
using DS = Minolin.CreditManagement.Service.ServiceDataSet;

namespace Minolin.CreditManagement.Service.ServiceDataSetTableAdapters
{
    /// <summary>
    /// Gives read access to the Access table, returning every row with its ID, Name and ParentID in
    /// a typed AccessDataTable.
    /// </summary>
    public class AccessTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Has no WHERE or ORDER BY, so every Access row comes back in whatever order SQL Server
        /// returns it.
        /// </summary>
        public DS.AccessDataTable GetAccesses() => Fill<DS.AccessDataTable>("SELECT ID, Name, ParentID FROM Access");
    }

    /// <summary>
    /// Holds the links between an access template and its access rights, one row per template and
    /// AccessID pair.
    /// </summary>
    public class AccessTemplateDetailTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes every right of one template in a single statement. Calling it before a series of
        /// InsertAccessTemplateDetail calls replaces a template's whole set of rights.
        /// </summary>
        public int DeleteAccessTemplateDetails(int AccessTemplateID) => Execute("DELETE FROM AccessTemplateDetail WHERE AccessTemplateID = @AccessTemplateID", new { AccessTemplateID });
        /// <summary>
        /// Reads the AccessID rows of a single template. A template that has no rights gives an
        /// empty table, not null.
        /// </summary>
        public DS.AccessTemplateDetailDataTable GetAccesssTemplateDetails(int AccessTemplateID) => Fill<DS.AccessTemplateDetailDataTable>("SELECT AccessTemplateID, AccessID FROM AccessTemplateDetail WHERE AccessTemplateID = @AccessTemplateID", new { AccessTemplateID });
        /// <summary>
        /// Adds a single template and right pair. Nothing here checks for an existing identical
        /// pair, so any duplicate is left to the table's own constraints.
        /// </summary>
        public int InsertAccessTemplateDetail(int AccessID, int AccessTemplateID) => Execute("INSERT INTO AccessTemplateDetail (AccessTemplateID, AccessID) VALUES (@AccessTemplateID, @AccessID)", new { AccessID, AccessTemplateID });
    }

    /// <summary>
    /// Handles CRUD for access templates. Update and Delete only touch a row when its ID and Name
    /// still match what the caller read.
    /// </summary>
    public class AccessTemplateTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The delete is conditional: it runs only if the row still has the name the caller loaded.
        /// A template renamed in the meantime matches no row, and nothing is deleted. Because the
        /// name is compared with =, a null Original_Name matches no row either.
        /// </summary>
        public int Delete(int Original_ID, string Original_Name) => Execute("DELETE FROM AccessTemplate WHERE ID = @Original_ID AND Name = @Original_Name", new { Original_ID, Original_Name });
        /// <summary>
        /// Loads a single template by key. A missing ID gives an empty table.
        /// </summary>
        public DS.AccessTemplateDataTable GetAccessTemplate(int ID) => Fill<DS.AccessTemplateDataTable>("SELECT ID, Name FROM AccessTemplate WHERE ID = @ID", new { ID });
        public DS.AccessTemplateDataTable GetAccessTemplates() => Fill<DS.AccessTemplateDataTable>("SELECT ID, Name FROM AccessTemplate");
        /// <summary>
        /// Finds another template with the same name. With ID 5 and a stored row 5 named "A", ("A",
        /// 5) finds nothing because the row being edited is excluded, while ("A", null) returns 5,
        /// which is the new-record case.
        /// </summary>
        public int? GetDuplicateAccessTemplate(string Name, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM AccessTemplate WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// Runs the INSERT and the SELECT as one batch. SCOPE_IDENTITY returns the identity made in
        /// this scope, so identities made by triggers can't take its place. It is cast to int, and
        /// the new ID comes back boxed in an object.
        /// </summary>
        public object InsertAccessTemplate(string Name) => Value("INSERT INTO AccessTemplate (Name) VALUES (@Name); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name });
        /// <summary>
        /// Renames only while the stored name still equals Original_Name. If another writer changed
        /// the name first, no row matches and the new name is never written.
        /// </summary>
        public int Update(string Name, int Original_ID, string Original_Name) => Execute("UPDATE AccessTemplate SET Name = @Name WHERE ID = @Original_ID AND Name = @Original_Name", new { Name, Original_ID, Original_Name });
    }

    /// <summary>
    /// Handles CRUD and search for buffet items, each with a Name and a long Price.
    /// </summary>
    public class BuffetItemsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns a count rather than an ID. A result above zero means another item already uses
        /// the name. Passing the edited item's ID leaves that item out of the count, and null
        /// counts every item.
        /// </summary>
        public int? CheckBuffetItemExistence(string Name, int? ID) => Scalar<int>("SELECT COUNT(*) FROM BuffetItems WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// Deletes by key alone, with no check on the values the caller last saw.
        /// </summary>
        public int DeleteBuffetItem(int ID) => Execute("DELETE FROM BuffetItems WHERE ID = @ID", new { ID });
        public DS.BuffetItemsDataTable GetBuffetItems() => Fill<DS.BuffetItemsDataTable>("SELECT ID, Name, Price FROM BuffetItems");
        /// <summary>
        /// Each filter is skipped when its parameter is null, so (null, null) lists every item.
        /// Name matching is a substring LIKE, so a % or _ in the search text acts as a wildcard.
        /// </summary>
        public DS.BuffetItemsDataTable GetFilteredBuffetItem(int? ID, string Name) => Fill<DS.BuffetItemsDataTable>("SELECT ID, Name, Price FROM BuffetItems WHERE (@ID IS NULL OR ID = @ID) AND (@Name IS NULL OR Name LIKE N'%' + @Name + N'%')", new { ID, Name });
        /// <summary>
        /// Does not return the new ID, unlike the inserts that end with SCOPE_IDENTITY.
        /// </summary>
        public int InsertBuffetItem(string Name, long Price) => Execute("INSERT INTO BuffetItems (Name, Price) VALUES (@Name, @Price)", new { Name, Price });
        /// <summary>
        /// The update goes through only if ID, Name and Price all still equal the originals. If the
        /// price changed underneath, for example from 100 to 120 while the caller still holds 100,
        /// no row matches.
        /// </summary>
        public int UpdateBuffetItem(string Name, long Price, int Original_ID, string Original_Name, long Original_Price) => Execute("UPDATE BuffetItems SET Name = @Name, Price = @Price WHERE ID = @Original_ID AND Name = @Original_Name AND Price = @Original_Price", new { Name, Price, Original_ID, Original_Name, Original_Price });
    }

    /// <summary>
    /// Holds the line items of a buffet purchase, one row per item with its count, linked to the
    /// purchase through PurchaseFactorID.
    /// </summary>
    public class BuffetPurchaseDetailTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes a single line by its own ID. Other lines of the same purchase are kept.
        /// </summary>
        public int DeleteBuffetPurchaseDetail(int ID) => Execute("DELETE FROM BuffetPurchaseDetail WHERE ID = @ID", new { ID });
        /// <summary>
        /// Lists the lines of one purchase. A purchase with no lines gives an empty table.
        /// </summary>
        public DS.BuffetPurchaseDetailDataTable GetBuffetPurchaseDetailsByPurchaseFactorID(int PurchaseFactorID) => Fill<DS.BuffetPurchaseDetailDataTable>("SELECT ID, PurchaseFactorID, BuffetItemID, ItemCount FROM BuffetPurchaseDetail WHERE PurchaseFactorID = @PurchaseFactorID", new { PurchaseFactorID });
        /// <summary>
        /// Inserts one line without returning its ID. It is up to the caller to keep ItemCount in
        /// step with the purchase's PurchasedItemCount.
        /// </summary>
        public int InsertBuffetPurchaseDetail(int PurchaseFactorID, int BuffetItemID, int ItemCount) => Execute("INSERT INTO BuffetPurchaseDetail (PurchaseFactorID, BuffetItemID, ItemCount) VALUES (@PurchaseFactorID, @BuffetItemID, @ItemCount)", new { PurchaseFactorID, BuffetItemID, ItemCount });
        /// <summary>
        /// Every column of the row can be changed, but only while ID, PurchaseFactorID,
        /// BuffetItemID and ItemCount still match the originals. This guards against two writers
        /// editing the same line at once.
        /// </summary>
        public int UpdateBuffetPurchaseDetail(int PurchaseFactorID, int BuffetItemID, int ItemCount, int Original_PurchaseFactorID, int Original_BuffetItemID, int Original_ItemCount, int Original_ID) => Execute("UPDATE BuffetPurchaseDetail SET PurchaseFactorID = @PurchaseFactorID, BuffetItemID = @BuffetItemID, ItemCount = @ItemCount WHERE ID = @Original_ID AND PurchaseFactorID = @Original_PurchaseFactorID AND BuffetItemID = @Original_BuffetItemID AND ItemCount = @Original_ItemCount", new { PurchaseFactorID, BuffetItemID, ItemCount, Original_PurchaseFactorID, Original_BuffetItemID, Original_ItemCount, Original_ID });
    }

    /// <summary>
    /// Handles CRUD for buffet purchase headers: card, total price, time, optional customer, item
    /// count and the user who recorded the purchase.
    /// </summary>
    public class BuffetPurchaseFactorTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Lists the columns in the order the typed table expects. Both the single-row read and the
        /// inserts depend on these names.
        /// </summary>
        private const string Columns = "ID, CardID, PurchasePrice, PurchaseDateTime, CustomerID, PurchasedItemCount, UserID";
        /// <summary>
        /// Deletes only the header. Lines in BuffetPurchaseDetail and ItemTransaction rows pointing
        /// at this purchase are not touched here.
        /// </summary>
        public int DeleteBuffetPurchaseFactor(int ID) => Execute("DELETE FROM BuffetPurchaseFactor WHERE ID = @ID", new { ID });
        /// <summary>
        /// Loads one purchase by key. A missing ID gives an empty table.
        /// </summary>
        public DS.BuffetPurchaseFactorDataTable GetBuffetPurchaseFactorByID(int ID) => Fill<DS.BuffetPurchaseFactorDataTable>("SELECT " + Columns + " FROM BuffetPurchaseFactor WHERE ID = @ID", new { ID });
        /// <summary>
        /// CustomerID may be null for a purchase with no customer. The new purchase ID comes back
        /// from SCOPE_IDENTITY in the same batch, boxed in an object.
        /// </summary>
        public object InsertBuffetPurchaseFactor(int CardID, long PurchasePrice, DateTime PurchaseDateTime, int? CustomerID, int PurchasedItemCount, int UserID) => Value("INSERT INTO BuffetPurchaseFactor (CardID, PurchasePrice, PurchaseDateTime, CustomerID, PurchasedItemCount, UserID) VALUES (@CardID, @PurchasePrice, @PurchaseDateTime, @CustomerID, @PurchasedItemCount, @UserID); SELECT CAST(SCOPE_IDENTITY() AS int)", new { CardID, PurchasePrice, PurchaseDateTime, CustomerID, PurchasedItemCount, UserID });
        /// <summary>
        /// Compares the originals with EXISTS and INTERSECT rather than =. INTERSECT treats two
        /// NULLs as equal, so a purchase whose stored and original CustomerID are both null still
        /// matches. UserID is written but not compared.
        /// </summary>
        public int UpdateBuffetPurchaseFactor(int CardID, long PurchasePrice, DateTime PurchaseDateTime, int? CustomerID, int PurchasedItemCount, int UserID, int Original_ID, int Original_CardID, long Original_PurchasePrice, DateTime Original_PurchaseDateTime, int? Original_CustomerID, int Original_PurchasedItemCount)
            => Execute("UPDATE BuffetPurchaseFactor SET CardID = @CardID, PurchasePrice = @PurchasePrice, PurchaseDateTime = @PurchaseDateTime, CustomerID = @CustomerID, PurchasedItemCount = @PurchasedItemCount, UserID = @UserID WHERE ID = @Original_ID AND EXISTS (SELECT CardID, PurchasePrice, PurchaseDateTime, CustomerID, PurchasedItemCount INTERSECT SELECT @Original_CardID, @Original_PurchasePrice, @Original_PurchaseDateTime, @Original_CustomerID, @Original_PurchasedItemCount)",
                new { CardID, PurchasePrice, PurchaseDateTime, CustomerID, PurchasedItemCount, UserID, Original_ID, Original_CardID, Original_PurchasePrice, Original_PurchaseDateTime, Original_CustomerID, Original_PurchasedItemCount });
    }

    /// <summary>
    /// Provides a read-only list of buffet purchases joined to the card serial number and, when
    /// there is one, the customer's name.
    /// </summary>
    public class BuffetPurchaseFactorsListTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The inner JOIN to Card drops purchases whose card row is gone. The LEFT JOIN to Customer
        /// keeps purchases without a customer, with null names. A null CardID lists every purchase.
        /// </summary>
        public DS.BuffetPurchaseFactorsListDataTable GetFilteredBuffetPurchaseFactors(int? CardID) => Fill<DS.BuffetPurchaseFactorsListDataTable>(
            "SELECT f.ID, f.CardID, c.SerialNumber, f.CustomerID, cu.FirstName, cu.LastName, f.UserID, f.PurchaseDateTime, f.PurchasePrice, f.PurchasedItemCount AS TotalItemCount FROM BuffetPurchaseFactor f JOIN Card c ON c.ID = f.CardID LEFT JOIN Customer cu ON cu.ID = f.CustomerID WHERE @CardID IS NULL OR f.CardID = @CardID", new { CardID });
    }

    /// <summary>
    /// Reads and writes the per-card balance row in CardCreditData, which holds credit, gift and
    /// transfer amounts, each with its own expiry and first dates. It also reads two Card columns.
    /// </summary>
    public class CardCreditDataTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Fixes the column order. InsertCardCreditData's VALUES list follows the same order, so
        /// the two must be changed together.
        /// </summary>
        private const string Columns = "CardID, GiftCreditAmount, GiftExpireDate, TransferCreditAmount, TransferExpireDate, CreditAmount, CreditExpireDate, FirstCreditDate, FirstGiftDate";
        /// <summary>
        /// Returns only the plain CreditAmount, not the gift or transfer amounts. The return type
        /// is long?.
        /// </summary>
        public long? GetCardCreditAmount(int CardID) => Scalar<long>("SELECT CreditAmount FROM CardCreditData WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// Loads the card's whole balance row. A card with no balance row gives an empty table.
        /// </summary>
        public DS.CardCreditDataDataTable GetCardCreditData(int CardID) => Fill<DS.CardCreditDataDataTable>("SELECT " + Columns + " FROM CardCreditData WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// Queries the Card table even though this adapter otherwise works on CardCreditData.
        /// </summary>
        public string GetCardSerialNumber(int CardID) => Text("SELECT SerialNumber FROM Card WHERE ID = @CardID", new { CardID });
        /// <summary>
        /// Reads Card.Status as a nullable bool.
        /// </summary>
        public bool? GetCardStatus(int CardID) => Scalar<bool>("SELECT Status FROM Card WHERE ID = @CardID", new { CardID });
        /// <summary>
        /// Creates the card's balance row. A later UpdateCardCreditData for a card with no such row
        /// matches nothing, so the row has to exist first.
        /// </summary>
        public int InsertCardCreditData(int CardID, long GiftCreditAmount, DateTime? GiftExpireDate, long TransferCreditAmount, DateTime? TransferExpireDate, long CreditAmount, DateTime? CreditExpireDate, DateTime? FirstCreditDate, DateTime? FirstGiftDate)
            => Execute("INSERT INTO CardCreditData (" + Columns + ") VALUES (@CardID, @GiftCreditAmount, @GiftExpireDate, @TransferCreditAmount, @TransferExpireDate, @CreditAmount, @CreditExpireDate, @FirstCreditDate, @FirstGiftDate)", new { CardID, GiftCreditAmount, GiftExpireDate, TransferCreditAmount, TransferExpireDate, CreditAmount, CreditExpireDate, FirstCreditDate, FirstGiftDate });
        /// <summary>
        /// Overwrites the stored amount with the value given. The caller must pass the new total,
        /// not the change; for example, a balance of 500 spent by 200 needs 300.
        /// </summary>
        public int UpdateCardCreditAmount(long CreditAmount, int CardID) => Execute("UPDATE CardCreditData SET CreditAmount = @CreditAmount WHERE CardID = @CardID", new { CreditAmount, CardID });
        /// <summary>
        /// Rewrites every balance and date column of one card at once, keyed only by CardID. No
        /// original values are compared, so whatever was written last wins.
        /// </summary>
        public int UpdateCardCreditData(long GiftCreditAmount, DateTime? GiftExpireDate, long TransferCreditAmount, DateTime? TransferExpireDate, long CreditAmount, DateTime? CreditExpireDate, DateTime? FirstCreditDate, DateTime? FirstGiftDate, int CardID)
            => Execute("UPDATE CardCreditData SET GiftCreditAmount = @GiftCreditAmount, GiftExpireDate = @GiftExpireDate, TransferCreditAmount = @TransferCreditAmount, TransferExpireDate = @TransferExpireDate, CreditAmount = @CreditAmount, CreditExpireDate = @CreditExpireDate, FirstCreditDate = @FirstCreditDate, FirstGiftDate = @FirstGiftDate WHERE CardID = @CardID", new { GiftCreditAmount, GiftExpireDate, TransferCreditAmount, TransferExpireDate, CreditAmount, CreditExpireDate, FirstCreditDate, FirstGiftDate, CardID });
        /// <summary>
        /// Changes only the credit expiry. The amounts are left as they are.
        /// </summary>
        public int UpdateCardCreditExpireDate(DateTime? CreditExpireDate, int CardID) => Execute("UPDATE CardCreditData SET CreditExpireDate = @CreditExpireDate WHERE CardID = @CardID", new { CreditExpireDate, CardID });
        /// <summary>
        /// Changes only the transfer amount and its expiry, leaving the credit and gift columns
        /// alone.
        /// </summary>
        public int UpdateCardCreditTransferData(long TransferCreditAmount, DateTime? TransferExpireDate, int CardID) => Execute("UPDATE CardCreditData SET TransferCreditAmount = @TransferCreditAmount, TransferExpireDate = @TransferExpireDate WHERE CardID = @CardID", new { TransferCreditAmount, TransferExpireDate, CardID });
    }

    /// <summary>
    /// Builds per-card or per-user transaction reports from the shared Report union, limited to a
    /// window counted back from today.
    /// </summary>
    public class CardCreditTransactionReportTableAdapter : TableAdapterBase
    {
        // One row per money transaction: charges, transfers, refunds and item uses, each with its user and card.
        private const string Report = "SELECT * FROM (SELECT 1 AS TranType, t.DateTime, t.Amount AS TranAmount, t.UserID, t.CardID FROM ChargeTransaction t UNION ALL SELECT 2, t.DateTime, t.Amount, t.UserID, t.FromCardID FROM CreditTransferTransaction t UNION ALL SELECT 3, t.DateTime, t.CreditAmount, t.UserID, t.CardID FROM RefundTransaction t UNION ALL SELECT 4, t.DateTime, t.CreditAmount, NULL, t.CardID FROM ItemTransaction t) r";
        /// <summary>
        /// The window starts at midnight of today minus WorkShiftID days: 0 gives from midnight
        /// today, and 2 gives from midnight two days ago. Transfers carry only FromCardID, so a
        /// card's report shows the transfers it sent, not the ones it received. Rows are in time
        /// order.
        /// </summary>
        public DS.CardCreditTransactionReportDataTable GetCardTransactionReport(int WorkShiftID, int CardID) => Fill<DS.CardCreditTransactionReportDataTable>(Report + " WHERE r.CardID = @CardID AND r.DateTime >= DATEADD(day, -@WorkShiftID, CAST(GETDATE() AS date)) ORDER BY r.DateTime", new { WorkShiftID, CardID });
        public DS.CardCreditTransactionReportDataTable GetUserTransactionReport(int WorkShiftID, int UserID) => Fill<DS.CardCreditTransactionReportDataTable>(Report + " WHERE r.UserID = @UserID AND r.DateTime >= DATEADD(day, -@WorkShiftID, CAST(GETDATE() AS date)) ORDER BY r.DateTime", new { WorkShiftID, UserID });
    }

    /// <summary>
    /// Holds the grant, discount, count and schedule rules between card groups and item groups.
    /// </summary>
    public class CardGroupToItemGroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The column order used by both the SELECTs and the INSERT's VALUES list.
        /// </summary>
        private const string Columns = "CardGroupID, ItemGroupID, IsGranted, Discount, Schedule, HasDiscount, Count, HasCount, DiscountType";
        /// <summary>
        /// Deletes every rule, with no WHERE. The table stays empty until InsertCardAndItem rows
        /// are added again.
        /// </summary>
        public int DeleteAll() => Execute("DELETE FROM CardGroupToItemGroup");
        public DS.CardGroupToItemGroupDataTable GetCardGroupToItemGroup() => Fill<DS.CardGroupToItemGroupDataTable>("SELECT " + Columns + " FROM CardGroupToItemGroup");
        /// <summary>
        /// Looks up the rule for a single card group and item group pair. No rule gives an empty
        /// table. If the pair appears more than once, every such row is returned.
        /// </summary>
        public DS.CardGroupToItemGroupDataTable GetUniqueCardToItem(int CardGroupID, int ItemGroupID) => Fill<DS.CardGroupToItemGroupDataTable>("SELECT " + Columns + " FROM CardGroupToItemGroup WHERE CardGroupID = @CardGroupID AND ItemGroupID = @ItemGroupID", new { CardGroupID, ItemGroupID });
        /// <summary>
        /// Schedule is stored as raw bytes. Discount, Count and DiscountType may be null, next to
        /// the HasDiscount and HasCount flags.
        /// </summary>
        public int InsertCardAndItem(int CardGroupID, int ItemGroupID, bool IsGranted, double? Discount, byte[] Schedule, bool HasDiscount, short? Count, bool HasCount, bool? DiscountType)
            => Execute("INSERT INTO CardGroupToItemGroup (" + Columns + ") VALUES (@CardGroupID, @ItemGroupID, @IsGranted, @Discount, @Schedule, @HasDiscount, @Count, @HasCount, @DiscountType)", new { CardGroupID, ItemGroupID, IsGranted, Discount, Schedule, HasDiscount, Count, HasCount, DiscountType });
    }

    /// <summary>
    /// Tracks how many times a card has used an item group and when that count last changed.
    /// </summary>
    public class CardGroupUsedCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the usage row for a card and item group pair. A pair never used gives an empty
        /// table.
        /// </summary>
        public DS.CardGroupUsedCountDataTable GetCardGroupUsedCount(int CardID, int ItemGroupID) => Fill<DS.CardGroupUsedCountDataTable>("SELECT CardID, ItemGroupID, UsedCount, LastCountUpdate FROM CardGroupUsedCount WHERE CardID = @CardID AND ItemGroupID = @ItemGroupID", new { CardID, ItemGroupID });
        /// <summary>
        /// Creates the usage row. UpdateUserCount can only change a row that this insert has
        /// already made.
        /// </summary>
        public int Insert(int CardID, int ItemGroupID, short UsedCount, DateTime? LastCountUpdate) => Execute("INSERT INTO CardGroupUsedCount (CardID, ItemGroupID, UsedCount, LastCountUpdate) VALUES (@CardID, @ItemGroupID, @UsedCount, @LastCountUpdate)", new { CardID, ItemGroupID, UsedCount, LastCountUpdate });
        /// <summary>
        /// Sets UsedCount to the value passed, not an increment. If the card and item group pair
        /// has no row yet, nothing changes.
        /// </summary>
        public int UpdateUserCount(short UsedCount, DateTime? LastCountUpdate, int CardID, int ItemGroupID) => Execute("UPDATE CardGroupUsedCount SET UsedCount = @UsedCount, LastCountUpdate = @LastCountUpdate WHERE CardID = @CardID AND ItemGroupID = @ItemGroupID", new { UsedCount, LastCountUpdate, CardID, ItemGroupID });
    }

    /// <summary>
    /// Handles CRUD, lookup and reporting for cards. Reads include the group name and a customer's
    /// full name, and Update and Delete compare every original column.
    /// </summary>
    public class CardTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Unlike other Columns constants, this one already includes FROM and the LEFT JOIN to
        /// [Group], so callers append only a WHERE clause. The TOP 1 subquery takes one customer of
        /// the card with no ORDER BY. When several customers share a card, which name comes back is
        /// not fixed.
        /// </summary>
        private const string Columns = "c.ID, c.SerialNumber, c.Status, c.GroupID, c.EntryDatetime, c.ItemID, g.Name AS GroupName, (SELECT TOP 1 cu.FirstName + N' ' + cu.LastName FROM Customer cu WHERE cu.CardID = c.ID) AS CustomerFullName FROM Card c LEFT JOIN [Group] g ON g.ID = c.GroupID";
        /// <summary>
        /// Deletes only if the stored row still equals every original value. INTERSECT counts NULL
        /// as equal to NULL, so a card with no group or entry time can still match.
        /// </summary>
        public int Delete(int Original_ID, string Original_SerialNumber, bool Original_Status, int? Original_GroupID, DateTime? Original_EntryDatetime, int? Original_ItemID)
            => Execute("DELETE FROM Card WHERE ID = @Original_ID AND EXISTS (SELECT SerialNumber, Status, GroupID, EntryDatetime, ItemID INTERSECT SELECT @Original_SerialNumber, @Original_Status, @Original_GroupID, @Original_EntryDatetime, @Original_ItemID)", new { Original_ID, Original_SerialNumber, Original_Status, Original_GroupID, Original_EntryDatetime, Original_ItemID });
        /// <summary>
        /// Loads one card with its group name and customer name. An unknown ID gives an empty
        /// table.
        /// </summary>
        public DS.CardDataTable GetCard(int ID) => Fill<DS.CardDataTable>("SELECT " + Columns + " WHERE c.ID = @ID", new { ID });
        /// <summary>
        /// Reads the serial number straight from Card.
        /// </summary>
        public string GetCardSerialNumber(int ID) => Text("SELECT SerialNumber FROM Card WHERE ID = @ID", new { ID });
        public DS.CardDataTable GetCardsByGroupID(int? GroupID) => Fill<DS.CardDataTable>("SELECT " + Columns + " WHERE c.GroupID = @GroupID", new { GroupID });
        /// <summary>
        /// Lists only cards whose EntryDatetime is set.
        /// </summary>
        public DS.CardDataTable GetCardsWithEntryDateTime() => Fill<DS.CardDataTable>("SELECT " + Columns + " WHERE c.EntryDatetime IS NOT NULL");
        /// <summary>
        /// With SerialNumber "X" on card 4, ("X", 4) finds nothing and ("X", null) returns 4. The
        /// edited card is left out of the check.
        /// </summary>
        public int? GetDuplicateCard(string SerialNumber, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM Card WHERE SerialNumber = @SerialNumber AND (@ID IS NULL OR ID <> @ID)", new { SerialNumber, ID });
        /// <summary>
        /// Every filter left null is ignored. IsAssigned compares the bit with 1 when at least one
        /// customer row points at the card and 0 otherwise, so true lists cards that have a
        /// customer and false lists cards that have none.
        /// </summary>
        public DS.CardDataTable GetFilteredCards(int? ID, bool? Status, int? GroupID, string SerialNumber, bool? IsAssigned)
            => Fill<DS.CardDataTable>("SELECT " + Columns + " WHERE (@ID IS NULL OR c.ID = @ID) AND (@Status IS NULL OR c.Status = @Status) AND (@GroupID IS NULL OR c.GroupID = @GroupID) AND (@SerialNumber IS NULL OR c.SerialNumber = @SerialNumber) AND (@IsAssigned IS NULL OR @IsAssigned = CASE WHEN EXISTS (SELECT 1 FROM Customer cu WHERE cu.CardID = c.ID) THEN 1 ELSE 0 END)", new { ID, Status, GroupID, SerialNumber, IsAssigned });
        /// <summary>
        /// IDList is a comma-separated string of card IDs, such as "3,7,12", which STRING_SPLIT
        /// turns into one row per ID. Null lists every card. A part that isn't an integer makes the
        /// CAST fail and the query raise an error. The sums are taken over ItemTransaction, and
        /// DiscountAmount is wrapped in ISNULL so a card with no transactions shows 0 there.
        /// </summary>
        public DS.CardDataTable GetFilteredCardsOrderByNumber(string IDList) => Fill<DS.CardDataTable>("SELECT c.ID, c.SerialNumber, c.Status, c.SerialNumber AS CardSerialNumber, c.ID AS CardPhysicalID, cu.FirstName, cu.LastName, SUM(t.CreditAmount) AS CreditAmount, SUM(t.GiftAmount) AS GiftAmount, SUM(t.TransferAmount) AS TransferAmount, SUM(t.CreditAmount + t.GiftAmount + t.TransferAmount) AS TotalAmount, ISNULL(SUM(t.DiscountAmount), 0) AS DiscountAmount FROM Card c LEFT JOIN Customer cu ON cu.CardID = c.ID LEFT JOIN ItemTransaction t ON t.CardID = c.ID WHERE @IDList IS NULL OR c.ID IN (SELECT CAST(value AS int) FROM STRING_SPLIT(@IDList, ',')) GROUP BY c.ID, c.SerialNumber, c.Status, cu.FirstName, cu.LastName ORDER BY c.ID", new { IDList });
        /// <summary>
        /// A new card starts with no EntryDatetime and no ItemID. Its ID comes back from
        /// SCOPE_IDENTITY, boxed in an object.
        /// </summary>
        public object InsertCard(string SerialNumber, bool Status, int? GroupID) => Value("INSERT INTO Card (SerialNumber, Status, GroupID) VALUES (@SerialNumber, @Status, @GroupID); SELECT CAST(SCOPE_IDENTITY() AS int)", new { SerialNumber, Status, GroupID });
        /// <summary>
        /// Writes all five data columns only if none of them changed since the caller's read. The
        /// INTERSECT comparison lets stored NULLs match null originals.
        /// </summary>
        public int Update(string SerialNumber, bool Status, int? GroupID, DateTime? EntryDatetime, int? ItemID, int Original_ID, string Original_SerialNumber, bool Original_Status, int? Original_GroupID, DateTime? Original_EntryDatetime, int? Original_ItemID)
            => Execute("UPDATE Card SET SerialNumber = @SerialNumber, Status = @Status, GroupID = @GroupID, EntryDatetime = @EntryDatetime, ItemID = @ItemID WHERE ID = @Original_ID AND EXISTS (SELECT SerialNumber, Status, GroupID, EntryDatetime, ItemID INTERSECT SELECT @Original_SerialNumber, @Original_Status, @Original_GroupID, @Original_EntryDatetime, @Original_ItemID)", new { SerialNumber, Status, GroupID, EntryDatetime, ItemID, Original_ID, Original_SerialNumber, Original_Status, Original_GroupID, Original_EntryDatetime, Original_ItemID });
        /// <summary>
        /// Sets or clears the entry time and item of a card by ID, with no check on the previous
        /// values.
        /// </summary>
        public int UpdateCardEntryDateTimeAndItemId(DateTime? EntryDatetime, int? ItemID, int ID) => Execute("UPDATE Card SET EntryDatetime = @EntryDatetime, ItemID = @ItemID WHERE ID = @ID", new { EntryDatetime, ItemID, ID });
        /// <summary>
        /// A null GroupID removes the card from its group.
        /// </summary>
        public int UpdateCardGroup(int? GroupID, int ID) => Execute("UPDATE Card SET GroupID = @GroupID WHERE ID = @ID", new { GroupID, ID });
        /// <summary>
        /// Changes only the status. No original values are checked.
        /// </summary>
        public int UpdateCardStatus(bool Status, int ID) => Execute("UPDATE Card SET Status = @Status WHERE ID = @ID", new { Status, ID });
    }

    /// <summary>
    /// Provides the searchable list of charge transactions, joining the card serial number, the
    /// user's name and, when present, the customer's name.
    /// </summary>
    public class ChargeListTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The inner query sits in a derived table r so the WHERE clause can use the computed
        /// UserFullName and CustomerFullName aliases. The amount range includes both ends.
        /// FromDateTime is inclusive and ToDateTime exclusive, so a whole day is from its midnight
        /// to the next midnight. With no customer, CustomerFullName is NULL, and those rows drop
        /// out whenever a customer-name filter is set. Newest rows come first.
        /// </summary>
        public DS.ChargeListDataTable GetFilteredChargeTransactions(long? FromAmount, long? ToAmount, DateTime? FromDateTime, DateTime? ToDateTime, string UserFullName, string CustomerFullName, int? CardID)
            => Fill<DS.ChargeListDataTable>("SELECT * FROM (SELECT t.ID, t.CardID, c.SerialNumber, t.DateTime, t.Amount, t.ValidDuration, u.FirstName + N' ' + u.LastName AS UserFullName, cu.FirstName + N' ' + cu.LastName AS CustomerFullName FROM ChargeTransaction t JOIN Card c ON c.ID = t.CardID JOIN [User] u ON u.ID = t.UserID LEFT JOIN Customer cu ON cu.ID = t.CustomerID) r"
                + " WHERE (@FromAmount IS NULL OR Amount >= @FromAmount) AND (@ToAmount IS NULL OR Amount <= @ToAmount) AND (@FromDateTime IS NULL OR DateTime >= @FromDateTime) AND (@ToDateTime IS NULL OR DateTime < @ToDateTime) AND (@UserFullName IS NULL OR UserFullName LIKE N'%' + @UserFullName + N'%') AND (@CustomerFullName IS NULL OR CustomerFullName LIKE N'%' + @CustomerFullName + N'%') AND (@CardID IS NULL OR CardID = @CardID) ORDER BY DateTime DESC",
                new { FromAmount, ToAmount, FromDateTime, ToDateTime, UserFullName, CustomerFullName, CardID });
    }

    /// <summary>
    /// Handles CRUD for single charge transactions: amount, user, validity duration, optional
    /// customer and the credit dates recorded with the charge.
    /// </summary>
    public class ChargeTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Column list shared by the two reads of this adapter.
        /// </summary>
        private const string Columns = "ID, CardID, DateTime, Amount, UserID, ValidDuration, CustomerID, CreditExpireDate, FirstCreditDate";
        public int DeleteChargeTransaction(int ID) => Execute("DELETE FROM ChargeTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// Returns at most one row, the card's latest charge. When two charges share a DateTime,
        /// the higher ID, which is the later insert, wins.
        /// </summary>
        public DS.ChargeTransactionDataTable GetCardLastChargeTransactionByCardID(int CardID) => Fill<DS.ChargeTransactionDataTable>("SELECT TOP 1 " + Columns + " FROM ChargeTransaction WHERE CardID = @CardID ORDER BY DateTime DESC, ID DESC", new { CardID });
        /// <summary>
        /// Loads a single charge by ID. A missing ID gives an empty table.
        /// </summary>
        public DS.ChargeTransactionDataTable GetChargeTransaction(int ID) => Fill<DS.ChargeTransactionDataTable>("SELECT " + Columns + " FROM ChargeTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// Inserts and returns the new ID from SCOPE_IDENTITY in one batch.
        /// QueriesTableAdapter.InsertChargeTransaction calls this method.
        /// </summary>
        public object InsertChargeTransaction(int CardID, DateTime DateTime, long Amount, int UserID, short? ValidDuration, int? CustomerID, DateTime? CreditExpireDate, DateTime? FirstCreditDate)
            => Value("INSERT INTO ChargeTransaction (CardID, DateTime, Amount, UserID, ValidDuration, CustomerID, CreditExpireDate, FirstCreditDate) VALUES (@CardID, @DateTime, @Amount, @UserID, @ValidDuration, @CustomerID, @CreditExpireDate, @FirstCreditDate); SELECT CAST(SCOPE_IDENTITY() AS int)", new { CardID, DateTime, Amount, UserID, ValidDuration, CustomerID, CreditExpireDate, FirstCreditDate });
    }

    /// <summary>
    /// Provides the searchable list of credit transfers, with both cards' serial numbers and both
    /// customers' names.
    /// </summary>
    public class CreditTransferListTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// A derived table r lets the WHERE clause use computed aliases. CustomerFullName matches
        /// when either the sending or the receiving customer's name contains the text. FromCardID
        /// and ToCardID filter each side separately. Date ranges are inclusive at the start and
        /// exclusive at the end, and rows come newest first.
        /// </summary>
        public DS.CreditTransferListDataTable GetFilteredCreditTransferTransactions(long? FromAmount, long? ToAmount, DateTime? FromDateTime, DateTime? ToDateTime, string UserFullName, string CustomerFullName, int? FromCardID, int? ToCardID)
            => Fill<DS.CreditTransferListDataTable>("SELECT * FROM (SELECT t.ID, t.DateTime, t.Amount, t.TransferExpireDate, t.UserID, t.FromCardID, t.ToCardID, fc.SerialNumber AS FromCardSerial, tc.SerialNumber AS ToCardSerialNumber, fcu.FirstName + N' ' + fcu.LastName AS FromCustomerFullName, tcu.FirstName + N' ' + tcu.LastName AS ToCustomerFullName, u.FirstName + N' ' + u.LastName AS UserFullName FROM CreditTransferTransaction t JOIN Card fc ON fc.ID = t.FromCardID JOIN Card tc ON tc.ID = t.ToCardID JOIN [User] u ON u.ID = t.UserID LEFT JOIN Customer fcu ON fcu.ID = t.FromCustomerID LEFT JOIN Customer tcu ON tcu.ID = t.ToCustomerID) r"
                + " WHERE (@FromAmount IS NULL OR Amount >= @FromAmount) AND (@ToAmount IS NULL OR Amount <= @ToAmount) AND (@FromDateTime IS NULL OR DateTime >= @FromDateTime) AND (@ToDateTime IS NULL OR DateTime < @ToDateTime) AND (@UserFullName IS NULL OR UserFullName LIKE N'%' + @UserFullName + N'%') AND (@CustomerFullName IS NULL OR FromCustomerFullName LIKE N'%' + @CustomerFullName + N'%' OR ToCustomerFullName LIKE N'%' + @CustomerFullName + N'%') AND (@FromCardID IS NULL OR FromCardID = @FromCardID) AND (@ToCardID IS NULL OR ToCardID = @ToCardID) ORDER BY DateTime DESC",
                new { FromAmount, ToAmount, FromDateTime, ToDateTime, UserFullName, CustomerFullName, FromCardID, ToCardID });
    }

    /// <summary>
    /// Handles CRUD for single credit transfers from one card to another.
    /// </summary>
    public class CreditTransferTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Column list shared by this adapter's reads.
        /// </summary>
        private const string Columns = "ID, Amount, DateTime, UserID, FromCardID, ToCardID, FromCustomerID, ToCustomerID, TransferExpireDate";
        public int DeleteCreditTransferTransaction(int ID) => Execute("DELETE FROM CreditTransferTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// Finds the card's latest transfer whether the card sent or received it. Ties on DateTime
        /// go to the higher ID.
        /// </summary>
        public DS.CreditTransferTransactionDataTable GetCardLastCreditTransferTransaction(int CardID) => Fill<DS.CreditTransferTransactionDataTable>("SELECT TOP 1 " + Columns + " FROM CreditTransferTransaction WHERE FromCardID = @CardID OR ToCardID = @CardID ORDER BY DateTime DESC, ID DESC", new { CardID });
        /// <summary>
        /// Loads one transfer by key.
        /// </summary>
        public DS.CreditTransferTransactionDataTable GetCreditTransferTransaction(int ID) => Fill<DS.CreditTransferTransactionDataTable>("SELECT " + Columns + " FROM CreditTransferTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// FromCustomerID, ToCustomerID and TransferExpireDate may be null. The new ID is returned
        /// boxed.
        /// </summary>
        public object InsertCreditTransferTransaction(long Amount, DateTime DateTime, int UserID, int FromCardID, int ToCardID, int? FromCustomerID, int? ToCustomerID, DateTime? TransferExpireDate)
            => Value("INSERT INTO CreditTransferTransaction (Amount, DateTime, UserID, FromCardID, ToCardID, FromCustomerID, ToCustomerID, TransferExpireDate) VALUES (@Amount, @DateTime, @UserID, @FromCardID, @ToCardID, @FromCustomerID, @ToCustomerID, @TransferExpireDate); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Amount, DateTime, UserID, FromCardID, ToCardID, FromCustomerID, ToCustomerID, TransferExpireDate });
    }

    /// <summary>
    /// Handles CRUD and search for customers, together with each customer's card serial number.
    /// </summary>
    public class CustomerTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Includes the FROM clause and a LEFT JOIN to Card, so customers with no card are still
        /// read, with a null SerialNumber.
        /// </summary>
        private const string Columns = "cu.ID, cu.FirstName, cu.LastName, cu.NationalCode, cu.CellPhone, cu.CardID, cu.Phone, cu.Status, c.SerialNumber FROM Customer cu LEFT JOIN Card c ON c.ID = cu.CardID";
        /// <summary>
        /// Changes only Status. Other columns are left as they are.
        /// </summary>
        public int ChangeCustomerStatus(bool Status, int ID) => Execute("UPDATE Customer SET Status = @Status WHERE ID = @ID", new { Status, ID });
        /// <summary>
        /// Deletes only while every original column still matches. INTERSECT treats NULL as equal
        /// to NULL, which matters for nullable columns such as CardID and Phone.
        /// </summary>
        public int DeleteCustomer(int Original_ID, string Original_FirstName, string Original_LastName, string Original_NationalCode, string Original_CellPhone, int? Original_CardID, string Original_Phone, bool Original_Status)
            => Execute("DELETE FROM Customer WHERE ID = @Original_ID AND EXISTS (SELECT FirstName, LastName, NationalCode, CellPhone, CardID, Phone, Status INTERSECT SELECT @Original_FirstName, @Original_LastName, @Original_NationalCode, @Original_CellPhone, @Original_CardID, @Original_Phone, @Original_Status)", new { Original_ID, Original_FirstName, Original_LastName, Original_NationalCode, Original_CellPhone, Original_CardID, Original_Phone, Original_Status });
        /// <summary>
        /// Loads one customer with the card serial number.
        /// </summary>
        public DS.CustomerDataTable GetCustomer(int ID) => Fill<DS.CustomerDataTable>("SELECT " + Columns + " WHERE cu.ID = @ID", new { ID });
        /// <summary>
        /// Counts how many customers point at the card. A count above 1 shows a card shared by
        /// several customers.
        /// </summary>
        public int? GetCustomerCountByCardID(int CardID) => Scalar<int>("SELECT COUNT(*) FROM Customer WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// Joins the names with a space. With default SQL Server settings, a NULL first or last
        /// name makes the whole result NULL.
        /// </summary>
        public string GetCustomerFullName(int ID) => Text("SELECT FirstName + N' ' + LastName FROM Customer WHERE ID = @ID", new { ID });
        /// <summary>
        /// TOP 1 with no ORDER BY: when several customers share the card, which ID comes back is
        /// not fixed.
        /// </summary>
        public int? GetCustomerIDbyCardID(int CardID) => Scalar<int>("SELECT TOP 1 ID FROM Customer WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// Unlike GetCustomerIDbyCardID, this returns every customer on the card.
        /// </summary>
        public DS.CustomerDataTable GetCustomerWithCardId(int CardID) => Fill<DS.CustomerDataTable>("SELECT " + Columns + " WHERE cu.CardID = @CardID", new { CardID });
        /// <summary>
        /// The same duplicate check as the other adapters. Pass the edited customer's ID to leave
        /// that customer out, or null for a new customer.
        /// </summary>
        public int? GetDuplicateNationalCode(string NationalCode, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM Customer WHERE NationalCode = @NationalCode AND (@ID IS NULL OR ID <> @ID)", new { NationalCode, ID });
        /// <summary>
        /// Names match by substring and the other fields by equality. Each null parameter switches
        /// its filter off. SerialNumber is compared with the joined card, so customers without a
        /// card drop out when it is set.
        /// </summary>
        public DS.CustomerDataTable GetFilteredCustomers(string FirstName, string LastName, string NationalCode, string SerialNumber, string CellPhone, string Phone, bool? Status)
            => Fill<DS.CustomerDataTable>("SELECT " + Columns + " WHERE (@FirstName IS NULL OR cu.FirstName LIKE N'%' + @FirstName + N'%') AND (@LastName IS NULL OR cu.LastName LIKE N'%' + @LastName + N'%') AND (@NationalCode IS NULL OR cu.NationalCode = @NationalCode) AND (@SerialNumber IS NULL OR c.SerialNumber = @SerialNumber) AND (@CellPhone IS NULL OR cu.CellPhone = @CellPhone) AND (@Phone IS NULL OR cu.Phone = @Phone) AND (@Status IS NULL OR cu.Status = @Status)", new { FirstName, LastName, NationalCode, SerialNumber, CellPhone, Phone, Status });
        /// <summary>
        /// CardID may be null. The new customer ID comes back from SCOPE_IDENTITY, boxed.
        /// </summary>
        public object InsertCustomer(string FirstName, string LastName, string NationalCode, string CellPhone, int? CardID, string Phone, bool Status)
            => Value("INSERT INTO Customer (FirstName, LastName, NationalCode, CellPhone, CardID, Phone, Status) VALUES (@FirstName, @LastName, @NationalCode, @CellPhone, @CardID, @Phone, @Status); SELECT CAST(SCOPE_IDENTITY() AS int)", new { FirstName, LastName, NationalCode, CellPhone, CardID, Phone, Status });
        /// <summary>
        /// Every column is written only if every original value still matches, with NULLs counted
        /// as equal. Otherwise no row is updated.
        /// </summary>
        public int UpdateCustomer(string FirstName, string LastName, string NationalCode, string CellPhone, int? CardID, string Phone, bool Status, int Original_ID, string Original_FirstName, string Original_LastName, string Original_NationalCode, string Original_CellPhone, int? Original_CardID, string Original_Phone, bool Original_Status)
            => Execute("UPDATE Customer SET FirstName = @FirstName, LastName = @LastName, NationalCode = @NationalCode, CellPhone = @CellPhone, CardID = @CardID, Phone = @Phone, Status = @Status WHERE ID = @Original_ID AND EXISTS (SELECT FirstName, LastName, NationalCode, CellPhone, CardID, Phone, Status INTERSECT SELECT @Original_FirstName, @Original_LastName, @Original_NationalCode, @Original_CellPhone, @Original_CardID, @Original_Phone, @Original_Status)",
                new { FirstName, LastName, NationalCode, CellPhone, CardID, Phone, Status, Original_ID, Original_FirstName, Original_LastName, Original_NationalCode, Original_CellPhone, Original_CardID, Original_Phone, Original_Status });
        /// <summary>
        /// Assigns the card or, with null, detaches it. No other column is touched.
        /// </summary>
        public int UpdateCustomerCardID(int? CardID, int ID) => Execute("UPDATE Customer SET CardID = @CardID WHERE ID = @ID", new { CardID, ID });
    }

    /// <summary>
    /// Gives read access to device categories.
    /// </summary>
    public class DeviceCategoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns every category, with no filter or order.
        /// </summary>
        public DS.DeviceCategoryDataTable GetDeviceCategories() => Fill<DS.DeviceCategoryDataTable>("SELECT ID, Name FROM DeviceCategory");
    }

    /// <summary>
    /// Handles CRUD and search for devices, each joined to its device type for the type name,
    /// plug-in key and category.
    /// </summary>
    public class DeviceTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Includes FROM and an inner JOIN to DeviceType, so a device whose type row is missing is
        /// never returned.
        /// </summary>
        private const string Columns = "d.ID, d.Name, d.DeviceTypeID, d.IP, d.Port, d.IsLocalDevice, t.Name AS DeviceTypeName, t.PlugInKey, t.DeviceCategoryID FROM Device d JOIN DeviceType t ON t.ID = d.DeviceTypeID";
        /// <summary>
        /// Compares every original column with =. Any change since the read, or a null Original_IP,
        /// means no row matches and nothing is deleted.
        /// </summary>
        public int DeleteDevice(int Original_ID, string Original_Name, int Original_DeviceTypeID, string Original_IP, int Original_Port, bool Original_IsLocalDevice)
            => Execute("DELETE FROM Device WHERE ID = @Original_ID AND Name = @Original_Name AND DeviceTypeID = @Original_DeviceTypeID AND IP = @Original_IP AND Port = @Original_Port AND IsLocalDevice = @Original_IsLocalDevice", new { Original_ID, Original_Name, Original_DeviceTypeID, Original_IP, Original_Port, Original_IsLocalDevice });
        /// <summary>
        /// Loads one device with its type details.
        /// </summary>
        public DS.DeviceDataTable GetDevice(int ID) => Fill<DS.DeviceDataTable>("SELECT " + Columns + " WHERE d.ID = @ID", new { ID });
        /// <summary>
        /// Counts items that use the device as reader, printer, relay or exit reader. An item using
        /// it in two roles is still one row and counts once.
        /// </summary>
        public int? GetDeviceItemsCount(int ID) => Scalar<int>("SELECT COUNT(*) FROM Item WHERE ReaderID = @ID OR PrinterID = @ID OR RelayID = @ID OR ExitReaderID = @ID", new { ID });
        /// <summary>
        /// Appends no WHERE clause, so every device is returned.
        /// </summary>
        public DS.DeviceDataTable GetDevices() => Fill<DS.DeviceDataTable>("SELECT " + Columns);
        /// <summary>
        /// Duplicate check on the name. A null ID means no device is left out.
        /// </summary>
        public int? GetDuplicateDevice(string Name, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM Device WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// The same pattern as the name check, applied to the IP column.
        /// </summary>
        public int? GetDuplicateDeviceIP(string IP, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM Device WHERE IP = @IP AND (@ID IS NULL OR ID <> @ID)", new { IP, ID });
        /// <summary>
        /// Name matches by substring and IP by equality. DeviceCategoryID filters on the joined
        /// type's category. A null parameter switches off its filter.
        /// </summary>
        public DS.DeviceDataTable GetFilteredDevices(string Name, string IP, int? DeviceTypeID, int? DeviceCategoryID, bool? IsLocalDevice)
            => Fill<DS.DeviceDataTable>("SELECT " + Columns + " WHERE (@Name IS NULL OR d.Name LIKE N'%' + @Name + N'%') AND (@IP IS NULL OR d.IP = @IP) AND (@DeviceTypeID IS NULL OR d.DeviceTypeID = @DeviceTypeID) AND (@DeviceCategoryID IS NULL OR t.DeviceCategoryID = @DeviceCategoryID) AND (@IsLocalDevice IS NULL OR d.IsLocalDevice = @IsLocalDevice)", new { Name, IP, DeviceTypeID, DeviceCategoryID, IsLocalDevice });
        /// <summary>
        /// Counts devices whose type has DeviceCategoryID 2.
        /// </summary>
        public int? GetReaderDeviceCount() => Scalar<int>("SELECT COUNT(*) FROM Device d JOIN DeviceType t ON t.ID = d.DeviceTypeID WHERE t.DeviceCategoryID = 2");
        /// <summary>
        /// Returns the new device ID from SCOPE_IDENTITY, boxed.
        /// </summary>
        public object InsertDevice(string Name, int DeviceTypeID, string IP, int Port, bool IsLocalDevice) => Value("INSERT INTO Device (Name, DeviceTypeID, IP, Port, IsLocalDevice) VALUES (@Name, @DeviceTypeID, @IP, @Port, @IsLocalDevice); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name, DeviceTypeID, IP, Port, IsLocalDevice });
        /// <summary>
        /// Writes every column only while all the original values match with =.
        /// </summary>
        public int UpdateDevice(string Name, int DeviceTypeID, string IP, int Port, bool IsLocalDevice, int Original_ID, string Original_Name, int Original_DeviceTypeID, string Original_IP, int Original_Port, bool Original_IsLocalDevice)
            => Execute("UPDATE Device SET Name = @Name, DeviceTypeID = @DeviceTypeID, IP = @IP, Port = @Port, IsLocalDevice = @IsLocalDevice WHERE ID = @Original_ID AND Name = @Original_Name AND DeviceTypeID = @Original_DeviceTypeID AND IP = @Original_IP AND Port = @Original_Port AND IsLocalDevice = @Original_IsLocalDevice", new { Name, DeviceTypeID, IP, Port, IsLocalDevice, Original_ID, Original_Name, Original_DeviceTypeID, Original_IP, Original_Port, Original_IsLocalDevice });
    }

    /// <summary>
    /// Handles reads and writes for device types, looked up by ID, by plug-in key or by category.
    /// </summary>
    public class DeviceTypeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// This constant holds the FROM clause too, so each SELECT adds only its WHERE clause.
        /// </summary>
        private const string Columns = "ID, Name, DeviceCategoryID, PlugInKey FROM DeviceType";
        public DS.DeviceTypeDataTable GetDeviceType(int ID) => Fill<DS.DeviceTypeDataTable>("SELECT " + Columns + " WHERE ID = @ID", new { ID });
        /// <summary>
        /// Looks a type up by its PlugInKey text. No match gives an empty table, and duplicate keys
        /// give several rows.
        /// </summary>
        public DS.DeviceTypeDataTable GetDeviceTypeByPlugInKey(string PlugInKey) => Fill<DS.DeviceTypeDataTable>("SELECT " + Columns + " WHERE PlugInKey = @PlugInKey", new { PlugInKey });
        /// <summary>
        /// Either filter may be null. (null, null) lists every type.
        /// </summary>
        public DS.DeviceTypeDataTable GetDeviceTypes(int? ID, int? DeviceCategoryID) => Fill<DS.DeviceTypeDataTable>("SELECT " + Columns + " WHERE (@ID IS NULL OR ID = @ID) AND (@DeviceCategoryID IS NULL OR DeviceCategoryID = @DeviceCategoryID)", new { ID, DeviceCategoryID });
        /// <summary>
        /// Returns the new type ID, boxed.
        /// </summary>
        public object InsertDeviceType(string Name, int DeviceCategoryID, string PlugInKey) => Value("INSERT INTO DeviceType (Name, DeviceCategoryID, PlugInKey) VALUES (@Name, @DeviceCategoryID, @PlugInKey); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name, DeviceCategoryID, PlugInKey });
        /// <summary>
        /// Updates by ID only, with no comparison to the values last read.
        /// </summary>
        public int UpdateDeviceType(string Name, int DeviceCategoryID, string PlugInKey, int ID) => Execute("UPDATE DeviceType SET Name = @Name, DeviceCategoryID = @DeviceCategoryID, PlugInKey = @PlugInKey WHERE ID = @ID", new { Name, DeviceCategoryID, PlugInKey, ID });
    }

    /// <summary>
    /// Records expiry events for cards, with amount, optional customer and a Type code.
    /// </summary>
    public class ExpireCardTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes a single expiry record by ID.
        /// </summary>
        public int DeleteCardExpireTransaction(int ID) => Execute("DELETE FROM ExpireCardTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// Matches DateTime exactly, so the caller has to pass the very value that was stored.
        /// </summary>
        public DS.ExpireCardTransactionDataTable GetCardExpireTransactionByDateTime(DateTime DateTime, int CardID) => Fill<DS.ExpireCardTransactionDataTable>("SELECT ID, DateTime, CardID, Amount, CustomerID, Type FROM ExpireCardTransaction WHERE DateTime = @DateTime AND CardID = @CardID", new { DateTime, CardID });
        /// <summary>
        /// Does not return the new ID. Type is stored as the int passed in.
        /// </summary>
        public int InsertExpireCardTransaction(DateTime DateTime, int CardID, long Amount, int? CustomerID, int Type) => Execute("INSERT INTO ExpireCardTransaction (DateTime, CardID, Amount, CustomerID, Type) VALUES (@DateTime, @CardID, @Amount, @CustomerID, @Type)", new { DateTime, CardID, Amount, CustomerID, Type });
    }

    /// <summary>
    /// Holds the gift-charge tiers. Each row gives the gift for charges of at least MinValue.
    /// </summary>
    public class GiftBasedOnChargeAmountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Clears every tier, with no WHERE.
        /// </summary>
        public int DeleteAllGifts() => Execute("DELETE FROM GiftBasedOnChargeAmount");
        /// <summary>
        /// Returns tiers from the lowest MinValue up.
        /// </summary>
        public DS.GiftBasedOnChargeAmountDataTable GetGiftBasedOnChargeAmounts() => Fill<DS.GiftBasedOnChargeAmountDataTable>("SELECT MinValue, GiftCharge FROM GiftBasedOnChargeAmount ORDER BY MinValue");
        /// <summary>
        /// Adds a tier. Nothing here stops two tiers with the same MinValue.
        /// </summary>
        public int InsertGiftCharge(long MinValue, long GiftCharge) => Execute("INSERT INTO GiftBasedOnChargeAmount (MinValue, GiftCharge) VALUES (@MinValue, @GiftCharge)", new { MinValue, GiftCharge });
    }

    /// <summary>
    /// Handles reads and writes of gift credit grants per card.
    /// </summary>
    public class GiftCreditTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Includes the FROM clause, so the SELECTs add only WHERE and ORDER BY.
        /// </summary>
        private const string Columns = "ID, DateTime, Amount, ValidDuration, CardID, CustomerID, GiftExpireDate, FirstGiftDate FROM GiftCreditTransaction";
        /// <summary>
        /// Deletes a single gift transaction by ID.
        /// </summary>
        public int DeleteGiftChargeTransaction(int ID) => Execute("DELETE FROM GiftCreditTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// Matches both DateTime and CardID exactly, for example to find the gift recorded with a
        /// charge at the same instant.
        /// </summary>
        public DS.GiftCreditTransactionDataTable GetGiftChargeTransactionByDate(DateTime DateTime, int CardID) => Fill<DS.GiftCreditTransactionDataTable>("SELECT " + Columns + " WHERE DateTime = @DateTime AND CardID = @CardID", new { DateTime, CardID });
        /// <summary>
        /// Returns the card's latest gift. Ties on DateTime go to the higher ID.
        /// </summary>
        public DS.GiftCreditTransactionDataTable GetLastGiftCreditTransactionByCardID(int CardID) => Fill<DS.GiftCreditTransactionDataTable>("SELECT TOP 1 " + Columns + " WHERE CardID = @CardID ORDER BY DateTime DESC, ID DESC", new { CardID });
        /// <summary>
        /// ValidDuration, CustomerID and both dates may be null. Nothing is returned.
        /// </summary>
        public int InsertGiftChargeTransaction(DateTime DateTime, long Amount, short? ValidDuration, int CardID, int? CustomerID, DateTime? GiftExpireDate, DateTime? FirstGiftDate)
            => Execute("INSERT INTO GiftCreditTransaction (DateTime, Amount, ValidDuration, CardID, CustomerID, GiftExpireDate, FirstGiftDate) VALUES (@DateTime, @Amount, @ValidDuration, @CardID, @CustomerID, @GiftExpireDate, @FirstGiftDate)", new { DateTime, Amount, ValidDuration, CardID, CustomerID, GiftExpireDate, FirstGiftDate });
    }

    /// <summary>
    /// Handles CRUD for groups, stored in the bracketed [Group] table because GROUP is a reserved
    /// word in T-SQL.
    /// </summary>
    public class GroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes only while Name and Target still match the originals. The binary Setting column
        /// is not compared.
        /// </summary>
        public int Delete(int Original_ID, string Original_Name, bool Original_Target) => Execute("DELETE FROM [Group] WHERE ID = @Original_ID AND Name = @Original_Name AND Target = @Original_Target", new { Original_ID, Original_Name, Original_Target });
        /// <summary>
        /// The same exclude-self duplicate name check as the other adapters.
        /// </summary>
        public int? GetDuplicateGroup(string Name, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM [Group] WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// Loads one group with its binary Setting.
        /// </summary>
        public DS.GroupDataTable GetGroup(int ID) => Fill<DS.GroupDataTable>("SELECT ID, Name, Target, Setting FROM [Group] WHERE ID = @ID", new { ID });
        /// <summary>
        /// Reads the name alone.
        /// </summary>
        public string GetGroupName(int ID) => Text("SELECT Name FROM [Group] WHERE ID = @ID", new { ID });
        /// <summary>
        /// Returns every group, with no filter.
        /// </summary>
        public DS.GroupDataTable GetGroups() => Fill<DS.GroupDataTable>("SELECT ID, Name, Target, Setting FROM [Group]");
        /// <summary>
        /// Setting is stored as raw bytes. Returns the new ID, boxed.
        /// </summary>
        public object InsertGroup(string Name, bool Target, byte[] Setting) => Value("INSERT INTO [Group] (Name, Target, Setting) VALUES (@Name, @Target, @Setting); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name, Target, Setting });
        /// <summary>
        /// Writes Setting as well, but the concurrency check covers only Name and Target.
        /// </summary>
        public int Update(string Name, bool Target, byte[] Setting, int Original_ID, string Original_Name, bool Original_Target) => Execute("UPDATE [Group] SET Name = @Name, Target = @Target, Setting = @Setting WHERE ID = @Original_ID AND Name = @Original_Name AND Target = @Original_Target", new { Name, Target, Setting, Original_ID, Original_Name, Original_Target });
    }

    /// <summary>
    /// Links cards to items through a relay and relay index, with a flag for public slots.
    /// </summary>
    public class ItemCardsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Aliases ItemCardsId as ID and also returns it under its own name, so the typed table has
        /// both columns with the same value.
        /// </summary>
        private const string Columns = "ItemCardsId AS ID, ItemCardsId, CardID, RelayID, RelayIndex, ItemID, IsPublic FROM ItemCards";
        /// <summary>
        /// Deletes by the key column ItemCardsId.
        /// </summary>
        public int DeleteItemCard(int ItemCardsId) => Execute("DELETE FROM ItemCards WHERE ItemCardsId = @ItemCardsId", new { ItemCardsId });
        /// <summary>
        /// Returns every row.
        /// </summary>
        public DS.ItemCardsDataTable GetAllItemCards() => Fill<DS.ItemCardsDataTable>("SELECT " + Columns);
        /// <summary>
        /// Any of card, relay or index may be null to skip that filter. Index 0 is a real value,
        /// not "no filter".
        /// </summary>
        public DS.ItemCardsDataTable GetFilteredItemCard(int? CardID, int? RelayID, byte? RelayIndex) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE (@CardID IS NULL OR CardID = @CardID) AND (@RelayID IS NULL OR RelayID = @RelayID) AND (@RelayIndex IS NULL OR RelayIndex = @RelayIndex)", new { CardID, RelayID, RelayIndex });
        /// <summary>
        /// Lists the slots of an item that have no card, where CardID IS NULL.
        /// </summary>
        public DS.ItemCardsDataTable GetFreeItemCardRows(int ItemID) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE ItemID = @ItemID AND CardID IS NULL", new { ItemID });
        /// <summary>
        /// All slots assigned to one card, across items.
        /// </summary>
        public DS.ItemCardsDataTable GetItemCardByCardId(int CardID) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// The slots of one card for one item.
        /// </summary>
        public DS.ItemCardsDataTable GetItemCardByCardIdAndItemId(int CardID, int ItemID) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE CardID = @CardID AND ItemID = @ItemID", new { CardID, ItemID });
        /// <summary>
        /// Every slot of one item, whether free or taken.
        /// </summary>
        public DS.ItemCardsDataTable GetItemCardsByItemID(int ItemID) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE ItemID = @ItemID", new { ItemID });
        /// <summary>
        /// Every slot on one relay.
        /// </summary>
        public DS.ItemCardsDataTable GetItemCardsByRelayID(int RelayID) => Fill<DS.ItemCardsDataTable>("SELECT " + Columns + " WHERE RelayID = @RelayID", new { RelayID });
        /// <summary>
        /// Counts rows already using this relay and index. A result above 0 means the position is
        /// taken.
        /// </summary>
        public int? GetRelayIndexCount(int RelayID, byte RelayIndex) => Scalar<int>("SELECT COUNT(*) FROM ItemCards WHERE RelayID = @RelayID AND RelayIndex = @RelayIndex", new { RelayID, RelayIndex });
        /// <summary>
        /// CardID may be null for a free slot. Nothing is returned.
        /// </summary>
        public int InsertItemCard(int? CardID, int RelayID, byte RelayIndex, int ItemID, bool IsPublic) => Execute("INSERT INTO ItemCards (CardID, RelayID, RelayIndex, ItemID, IsPublic) VALUES (@CardID, @RelayID, @RelayIndex, @ItemID, @IsPublic)", new { CardID, RelayID, RelayIndex, ItemID, IsPublic });
        /// <summary>
        /// Updates by key only. No original values are compared.
        /// </summary>
        public int UpdateItemCard(int? CardID, int RelayID, byte RelayIndex, int ItemID, bool IsPublic, int ItemCardsId) => Execute("UPDATE ItemCards SET CardID = @CardID, RelayID = @RelayID, RelayIndex = @RelayIndex, ItemID = @ItemID, IsPublic = @IsPublic WHERE ItemCardsId = @ItemCardsId", new { CardID, RelayID, RelayIndex, ItemID, IsPublic, ItemCardsId });
    }

    /// <summary>
    /// Provides the searchable item list, with device names, group name and target, and the reader
    /// output description.
    /// </summary>
    public class ItemListTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The inner JOIN on the reader device drops items whose ReaderID has no Device row. The
        /// printer, relay and group joins are LEFT, so those may be null. The description comes
        /// from SupportedOutput matched on the reader's device type and the item's
        /// ReaderOutputCode. Amount and duration ranges include both ends.
        /// </summary>
        public DS.ItemListDataTable GetItems(string Name, long? FromAmount, long? ToAmount, short? FromDuration, short? ToDuration, bool? Status, int? GroupID)
            => Fill<DS.ItemListDataTable>("SELECT i.ID, i.Name AS ItemName, o.Description, i.ReaderID, i.RelayIndex, i.Amount, i.MinimumCredit, i.Duration, i.PrinterID, i.GroupID, i.RelayID, i.ReaderOutputCode, i.Status, i.StartDelay, i.ItemType, i.ExitReaderID, i.ItemHasWardrobe, r.Name AS ReaderName, p.Name AS PrinterName, rl.Name AS RelayName, g.Name AS GroupName, g.Target AS GroupTarget FROM Item i JOIN Device r ON r.ID = i.ReaderID LEFT JOIN Device p ON p.ID = i.PrinterID LEFT JOIN Device rl ON rl.ID = i.RelayID LEFT JOIN [Group] g ON g.ID = i.GroupID LEFT JOIN SupportedOutput o ON o.DeviceTypeID = r.DeviceTypeID AND o.OutputCode = i.ReaderOutputCode"
                + " WHERE (@Name IS NULL OR i.Name LIKE N'%' + @Name + N'%') AND (@FromAmount IS NULL OR i.Amount >= @FromAmount) AND (@ToAmount IS NULL OR i.Amount <= @ToAmount) AND (@FromDuration IS NULL OR i.Duration >= @FromDuration) AND (@ToDuration IS NULL OR i.Duration <= @ToDuration) AND (@Status IS NULL OR i.Status = @Status) AND (@GroupID IS NULL OR i.GroupID = @GroupID)",
                new { Name, FromAmount, ToAmount, FromDuration, ToDuration, Status, GroupID });
    }

    /// <summary>
    /// Handles CRUD for items. Delete and Update share one concurrency condition over all fifteen
    /// data columns.
    /// </summary>
    public class ItemTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Holds FROM as well. All the reads here return the same sixteen columns.
        /// </summary>
        private const string Columns = "ID, Name, ReaderID, RelayIndex, Amount, Duration, PrinterID, GroupID, RelayID, ReaderOutputCode, Status, StartDelay, ItemType, ExitReaderID, MinimumCredit, ItemHasWardrobe FROM Item";
        private const string Original = "ID = @Original_ID AND EXISTS (SELECT Name, ReaderID, RelayIndex, Amount, Duration, PrinterID, GroupID, RelayID, ReaderOutputCode, Status, StartDelay, ItemType, ExitReaderID, MinimumCredit, ItemHasWardrobe INTERSECT SELECT @Original_Name, @Original_ReaderID, @Original_RelayIndex, @Original_Amount, @Original_Duration, @Original_PrinterID, @Original_GroupID, @Original_RelayID, @Original_ReaderOutputCode, @Original_Status, @Original_StartDelay, @Original_ItemType, @Original_ExitReaderID, @Original_MinimumCredit, @Original_ItemHasWardrobe)";
        /// <summary>
        /// Removes the item only if nothing changed since the read.
        /// </summary>
        public int Delete(int Original_ID, string Original_Name, int Original_ReaderID, byte? Original_RelayIndex, long Original_Amount, short? Original_Duration, int? Original_PrinterID, int? Original_GroupID, int? Original_RelayID, int Original_ReaderOutputCode, bool Original_Status, short? Original_StartDelay, bool Original_ItemType, int? Original_ExitReaderID, long? Original_MinimumCredit, bool? Original_ItemHasWardrobe)
            => Execute("DELETE FROM Item WHERE " + Original, new { Original_ID, Original_Name, Original_ReaderID, Original_RelayIndex, Original_Amount, Original_Duration, Original_PrinterID, Original_GroupID, Original_RelayID, Original_ReaderOutputCode, Original_Status, Original_StartDelay, Original_ItemType, Original_ExitReaderID, Original_MinimumCredit, Original_ItemHasWardrobe });
        /// <summary>
        /// The exclude-self duplicate check on Name.
        /// </summary>
        public int? GetDuplicateItem(string Name, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM Item WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// One item by ID, or an empty table.
        /// </summary>
        public DS.ItemDataTable GetItem(int ID) => Fill<DS.ItemDataTable>("SELECT " + Columns + " WHERE ID = @ID", new { ID });
        /// <summary>
        /// Just the name.
        /// </summary>
        public string GetItemName(int ID) => Text("SELECT Name FROM Item WHERE ID = @ID", new { ID });
        /// <summary>
        /// Matches ReaderID or ExitReaderID only. Unlike GetDeviceItemsCount, printer and relay use
        /// is not counted here.
        /// </summary>
        public DS.ItemDataTable GetItemsByDeviceID(int DeviceID) => Fill<DS.ItemDataTable>("SELECT " + Columns + " WHERE ReaderID = @DeviceID OR ExitReaderID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Equality on GroupID, so null returns no items.
        /// </summary>
        public DS.ItemDataTable GetItemsByGroupID(int? GroupID) => Fill<DS.ItemDataTable>("SELECT " + Columns + " WHERE GroupID = @GroupID", new { GroupID });
        /// <summary>
        /// Inserts all fifteen data columns and returns the new ID, boxed.
        /// </summary>
        public object InsertItem(string Name, int ReaderID, byte? RelayIndex, long Amount, short? StartDelay, short? Duration, int? PrinterID, int? GroupID, int? RelayID, int ReaderOutputCode, bool Status, bool ItemType, int? ExitReaderID, long? MinimumCredit, bool? ItemHasWardrobe)
            => Value("INSERT INTO Item (Name, ReaderID, RelayIndex, Amount, StartDelay, Duration, PrinterID, GroupID, RelayID, ReaderOutputCode, Status, ItemType, ExitReaderID, MinimumCredit, ItemHasWardrobe) VALUES (@Name, @ReaderID, @RelayIndex, @Amount, @StartDelay, @Duration, @PrinterID, @GroupID, @RelayID, @ReaderOutputCode, @Status, @ItemType, @ExitReaderID, @MinimumCredit, @ItemHasWardrobe); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new { Name, ReaderID, RelayIndex, Amount, StartDelay, Duration, PrinterID, GroupID, RelayID, ReaderOutputCode, Status, ItemType, ExitReaderID, MinimumCredit, ItemHasWardrobe });
        /// <summary>
        /// The parameters are listed in a different order from InsertItem's (StartDelay comes after
        /// Status here), and the SQL refers to each by name, so callers must pass by position
        /// according to this signature.
        /// </summary>
        public int Update(string Name, int ReaderID, byte? RelayIndex, long Amount, short? Duration, int? PrinterID, int? GroupID, int? RelayID, int ReaderOutputCode, bool Status, short? StartDelay, bool ItemType, int? ExitReaderID, long? MinimumCredit, bool? ItemHasWardrobe,
            int Original_ID, string Original_Name, int Original_ReaderID, byte? Original_RelayIndex, long Original_Amount, short? Original_Duration, int? Original_PrinterID, int? Original_GroupID, int? Original_RelayID, int Original_ReaderOutputCode, bool Original_Status, short? Original_StartDelay, bool Original_ItemType, int? Original_ExitReaderID, long? Original_MinimumCredit, bool? Original_ItemHasWardrobe)
            => Execute("UPDATE Item SET Name = @Name, ReaderID = @ReaderID, RelayIndex = @RelayIndex, Amount = @Amount, Duration = @Duration, PrinterID = @PrinterID, GroupID = @GroupID, RelayID = @RelayID, ReaderOutputCode = @ReaderOutputCode, Status = @Status, StartDelay = @StartDelay, ItemType = @ItemType, ExitReaderID = @ExitReaderID, MinimumCredit = @MinimumCredit, ItemHasWardrobe = @ItemHasWardrobe WHERE " + Original,
                new { Name, ReaderID, RelayIndex, Amount, Duration, PrinterID, GroupID, RelayID, ReaderOutputCode, Status, StartDelay, ItemType, ExitReaderID, MinimumCredit, ItemHasWardrobe, Original_ID, Original_Name, Original_ReaderID, Original_RelayIndex, Original_Amount, Original_Duration, Original_PrinterID, Original_GroupID, Original_RelayID, Original_ReaderOutputCode, Original_Status, Original_StartDelay, Original_ItemType, Original_ExitReaderID, Original_MinimumCredit, Original_ItemHasWardrobe });
        /// <summary>
        /// A null GroupID takes the item out of its group.
        /// </summary>
        public int UpdateItemGroup(int? GroupID, int ID) => Execute("UPDATE Item SET GroupID = @GroupID WHERE ID = @ID", new { GroupID, ID });
        /// <summary>
        /// Changes only Status.
        /// </summary>
        public int UpdateItemStatus(bool Status, int ID) => Execute("UPDATE Item SET Status = @Status WHERE ID = @ID", new { Status, ID });
    }

    /// <summary>
    /// Records each card use: the credit, gift and transfer amounts taken, the dates carried with
    /// them, any discount, and an optional buffet purchase link.
    /// </summary>
    public class ItemTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Also includes FROM, and returns seventeen columns.
        /// </summary>
        private const string Columns = "ID, DateTime, ItemID, CardID, CreditAmount, CustomerID, GiftAmount, TransferAmount, GiftExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, TransferExpireDate, DiscountAmount, DiscountID, StartTime, BuffetPurchaseFactorID FROM ItemTransaction";
        /// <summary>
        /// Deletes one transaction by ID.
        /// </summary>
        public int DeleteItemTransaction(int ID) => Execute("DELETE FROM ItemTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// One transaction, or an empty table.
        /// </summary>
        public DS.ItemTransactionDataTable GetItemTransaction(int ID) => Fill<DS.ItemTransactionDataTable>("SELECT " + Columns + " WHERE ID = @ID", new { ID });
        /// <summary>
        /// The transactions recorded for one buffet purchase.
        /// </summary>
        public DS.ItemTransactionDataTable GetItemTransactionByBuffetPurchaseFactorID(int BuffetPurchaseFactorID) => Fill<DS.ItemTransactionDataTable>("SELECT " + Columns + " WHERE BuffetPurchaseFactorID = @BuffetPurchaseFactorID", new { BuffetPurchaseFactorID });
        /// <summary>
        /// Every use of one item by one card, newest first.
        /// </summary>
        public DS.ItemTransactionDataTable GetItemTransactionByCardAndItemID(int CardID, int ItemID) => Fill<DS.ItemTransactionDataTable>("SELECT " + Columns + " WHERE CardID = @CardID AND ItemID = @ItemID ORDER BY DateTime DESC", new { CardID, ItemID });
        /// <summary>
        /// The card's latest use. Ties on DateTime go to the higher ID.
        /// </summary>
        public DS.ItemTransactionDataTable GetLastItemTransactionByCardID(int CardID) => Fill<DS.ItemTransactionDataTable>("SELECT TOP 1 " + Columns + " WHERE CardID = @CardID ORDER BY DateTime DESC, ID DESC", new { CardID });
        /// <summary>
        /// ItemID may be null, as may BuffetPurchaseFactorID and every date. The three amounts and
        /// DiscountAmount are required.
        /// </summary>
        public int InsertItemTransaction(DateTime DateTime, int? ItemID, int CardID, long CreditAmount, int? CustomerID, long GiftAmount, long TransferAmount, DateTime? GiftExpireDate, DateTime? CreditExpireDate, DateTime? FirstGiftDate, DateTime? FirstCreditDate, DateTime? TransferExpireDate, long DiscountAmount, int? DiscountID, DateTime? StartTime, int? BuffetPurchaseFactorID)
            => Execute("INSERT INTO ItemTransaction (DateTime, ItemID, CardID, CreditAmount, CustomerID, GiftAmount, TransferAmount, GiftExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, TransferExpireDate, DiscountAmount, DiscountID, StartTime, BuffetPurchaseFactorID) VALUES (@DateTime, @ItemID, @CardID, @CreditAmount, @CustomerID, @GiftAmount, @TransferAmount, @GiftExpireDate, @CreditExpireDate, @FirstGiftDate, @FirstCreditDate, @TransferExpireDate, @DiscountAmount, @DiscountID, @StartTime, @BuffetPurchaseFactorID)",
                new { DateTime, ItemID, CardID, CreditAmount, CustomerID, GiftAmount, TransferAmount, GiftExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, TransferExpireDate, DiscountAmount, DiscountID, StartTime, BuffetPurchaseFactorID });
    }

    /// <summary>
    /// Writes and searches the audit log of user actions.
    /// </summary>
    public class LogTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The inner JOIN to [User] leaves out log rows whose user no longer exists. FromDateTime
        /// is inclusive, ToDateTime exclusive, and entries come newest first.
        /// </summary>
        public DS.LogDataTable GetFilteredLogs(int? UserID, int? EntityID, int? ActionID, DateTime? FromDateTime, DateTime? ToDateTime)
            => Fill<DS.LogDataTable>("SELECT l.ID, l.UserID, u.FirstName, u.LastName, u.UserName, l.EntityID, l.ActionID, l.DateTime, l.IPAddress, l.ComputerName, l.Description FROM Log l JOIN [User] u ON u.ID = l.UserID WHERE (@UserID IS NULL OR l.UserID = @UserID) AND (@EntityID IS NULL OR l.EntityID = @EntityID) AND (@ActionID IS NULL OR l.ActionID = @ActionID) AND (@FromDateTime IS NULL OR l.DateTime >= @FromDateTime) AND (@ToDateTime IS NULL OR l.DateTime < @ToDateTime) ORDER BY l.DateTime DESC", new { UserID, EntityID, ActionID, FromDateTime, ToDateTime });
        /// <summary>
        /// Adds one entry. Nothing is returned.
        /// </summary>
        public int InsertLog(int UserID, int EntityID, int ActionID, DateTime DateTime, string IPAddress, string ComputerName, string Description)
            => Execute("INSERT INTO Log (UserID, EntityID, ActionID, DateTime, IPAddress, ComputerName, Description) VALUES (@UserID, @EntityID, @ActionID, @DateTime, @IPAddress, @ComputerName, @Description)", new { UserID, EntityID, ActionID, DateTime, IPAddress, ComputerName, Description });
    }

    /// <summary>
    /// Runs a single permission check over users and access templates.
    /// </summary>
    public class MethodAccessTableAdapter : TableAdapterBase
    {
        /// <summary>How many of the user's access-template rights are the method's right (0 = no access).</summary>
        public int? UserHasAccess(int AccessID, int UserID) => Scalar<int>("SELECT COUNT(*) FROM [User] u JOIN AccessTemplateDetail d ON d.AccessTemplateID = u.AccessTemplateID WHERE u.ID = @UserID AND d.AccessID = @AccessID", new { AccessID, UserID });
    }

    /// <summary>
    /// Collects the single-value lookups used in the credit calculations, plus a few writes.
    /// </summary>
    public class QueriesTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Finds the latest refund of the card, no later than ToDateTime, or any time when
        /// ToDateTime is null. MAX over no rows gives NULL.
        /// </summary>
        private const string LastRefund = "SELECT MAX(DateTime) FROM RefundTransaction WHERE CardID = @CardID AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)";
        /// <summary>
        /// The same query as CardCreditDataTableAdapter.GetCardCreditAmount.
        /// </summary>
        public long? GetCardCreditAmount(int CardID) => Scalar<long>("SELECT CreditAmount FROM CardCreditData WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// The card's group, which may be null.
        /// </summary>
        public int? GetCardGroupID(int CardID) => Scalar<int>("SELECT GroupID FROM Card WHERE ID = @CardID", new { CardID });
        /// <summary>
        /// Counts rows with a non-null ItemID. FromDateTime is inclusive, and null counts all of
        /// the card's history.
        /// </summary>
        public int? GetCardItemTransactionCount(int CardID, DateTime? FromDateTime) => Scalar<int>("SELECT COUNT(*) FROM ItemTransaction WHERE CardID = @CardID AND ItemID IS NOT NULL AND (@FromDateTime IS NULL OR DateTime >= @FromDateTime)", new { CardID, FromDateTime });
        /// <summary>
        /// Serial number of the card.
        /// </summary>
        public string GetCardSerial(int CardID) => Text("SELECT SerialNumber FROM Card WHERE ID = @CardID", new { CardID });
        /// <summary>
        /// Card status.
        /// </summary>
        public bool? GetCardStatus(int CardID) => Scalar<bool>("SELECT Status FROM Card WHERE ID = @CardID", new { CardID });
        /// <summary>Days of credit validity earned by the card's charges since the first credit date.</summary>
        public int? GetCardTotalGiftValidDuration(DateTime? FirstGiftDate, int CardID) => Scalar<int>("SELECT SUM(CAST(ValidDuration AS int)) FROM GiftCreditTransaction WHERE CardID = @CardID AND DateTime >= @FirstGiftDate", new { FirstGiftDate, CardID });
        /// <summary>
        /// Sums the ValidDuration of charges made since FirstCreditDate. The CAST to int lets the
        /// sum go beyond a smallint. For charges of 30 and 60 days the result is 90, and with no
        /// charges it is NULL.
        /// </summary>
        public int? GetCardTotalValidDuration(DateTime FirstCreditDate, int CardID) => Scalar<int>("SELECT SUM(CAST(ValidDuration AS int)) FROM ChargeTransaction WHERE CardID = @CardID AND DateTime >= @FirstCreditDate", new { FirstCreditDate, CardID });
        /// <summary>The cash the user took in (charges less refunds) from a date (null: from the start) to a date.</summary>
        public long? GetCashAmount(DateTime? FromDateTime, DateTime? ToDateTime, int UserID)
            => Scalar<long>("SELECT ISNULL((SELECT SUM(Amount) FROM ChargeTransaction WHERE UserID = @UserID AND (@FromDateTime IS NULL OR DateTime > @FromDateTime) AND DateTime <= @ToDateTime), 0) - ISNULL((SELECT SUM(CreditAmount) FROM RefundTransaction WHERE UserID = @UserID AND (@FromDateTime IS NULL OR DateTime > @FromDateTime) AND DateTime <= @ToDateTime), 0)", new { FromDateTime, ToDateTime, UserID });
        /// <summary>
        /// The customer's card, which may be null.
        /// </summary>
        public int? GetCustomerCardID(int CustomerID) => Scalar<int>("SELECT CardID FROM Customer WHERE ID = @CustomerID", new { CustomerID });
        /// <summary>
        /// Full name joined with a space.
        /// </summary>
        public string GetCustomerFullName(int CustomerID) => Text("SELECT FirstName + N' ' + LastName FROM Customer WHERE ID = @CustomerID", new { CustomerID });
        /// <summary>
        /// TOP 1 with no order, so when a card has several customers, which one comes back is not
        /// fixed.
        /// </summary>
        public int? GetCustomerIDByCardID(int CardID) => Scalar<int>("SELECT TOP 1 ID FROM Customer WHERE CardID = @CardID", new { CardID });
        /// <summary>
        /// Takes the highest tier at or below the amount. With tiers 100→10 and 500→60, a charge of
        /// 700 gives 60, 300 gives 10, and 50 matches no tier.
        /// </summary>
        public long? GetGiftChargeBaseOnChargeAmount(long ChargeAmount) => Scalar<long>("SELECT TOP 1 GiftCharge FROM GiftBasedOnChargeAmount WHERE MinValue <= @ChargeAmount ORDER BY MinValue DESC", new { ChargeAmount });
        /// <summary>
        /// Casts the returned object to byte[]. A null result casts to null, and an object that
        /// isn't a byte array raises InvalidCastException.
        /// </summary>
        public byte[] GetGroupSetting(int GroupID) => (byte[])Value("SELECT Setting FROM [Group] WHERE ID = @GroupID", new { GroupID });
        /// <summary>
        /// The latest charge of the card, no later than ToDateTime. A null ToDateTime removes the
        /// bound.
        /// </summary>
        public DateTime? GetLastCardChargeTransactionDateTime(int CardID, DateTime? ToDateTime) => Scalar<DateTime>("SELECT MAX(DateTime) FROM ChargeTransaction WHERE CardID = @CardID AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { CardID, ToDateTime });
        /// <summary>
        /// Also filters on Type. ToDateTime defaults to null, meaning no upper bound.
        /// </summary>
        public DateTime? GetLastCardExpireCardTransactionDateTime(int CardID, byte Type, DateTime? ToDateTime = null) => Scalar<DateTime>("SELECT MAX(DateTime) FROM ExpireCardTransaction WHERE CardID = @CardID AND Type = @Type AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { CardID, Type, ToDateTime });
        /// <summary>
        /// The latest use of the card, counting every ItemTransaction row, including those with a
        /// null ItemID.
        /// </summary>
        public DateTime? GetLastCardItemTransactionDateTime(int CardID, DateTime? ToDateTime) => Scalar<DateTime>("SELECT MAX(DateTime) FROM ItemTransaction WHERE CardID = @CardID AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { CardID, ToDateTime });
        /// <summary>
        /// Runs the shared LastRefund query.
        /// </summary>
        public DateTime? GetLastCardRefundTransactionDateTime(int CardID, DateTime? ToDateTime) => Scalar<DateTime>(LastRefund, new { CardID, ToDateTime });
        /// <summary>
        /// The latest transfer in which the card was the sender or the receiver.
        /// </summary>
        public DateTime? GetLastCardTransferDateTime(int CardID, DateTime? ToDateTime) => Scalar<DateTime>("SELECT MAX(DateTime) FROM CreditTransferTransaction WHERE (FromCardID = @CardID OR ToCardID = @CardID) AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { CardID, ToDateTime });
        /// <summary>
        /// The latest charge recorded by this user.
        /// </summary>
        public DateTime? GetLastUserChargeTransactionDateTime(int UserID, DateTime? ToDateTime) => Scalar<DateTime>("SELECT MAX(DateTime) FROM ChargeTransaction WHERE UserID = @UserID AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { UserID, ToDateTime });
        /// <summary>
        /// The latest refund recorded by this user.
        /// </summary>
        public DateTime? GetLastUserRefundTransactionDateTime(int UserID, DateTime? ToDateTime) => Scalar<DateTime>("SELECT MAX(DateTime) FROM RefundTransaction WHERE UserID = @UserID AND (@ToDateTime IS NULL OR DateTime <= @ToDateTime)", new { UserID, ToDateTime });
        /// <summary>
        /// Matches EndDate exactly. When several settlements share that EndDate, the highest ID
        /// wins.
        /// </summary>
        public long? GetUserLastSettlementRemaining(int UserID, DateTime DateTime) => Scalar<long>("SELECT TOP 1 Remaining FROM Settlement WHERE UserID = @UserID AND EndDate = @DateTime ORDER BY ID DESC", new { UserID, DateTime });
        /// <summary>
        /// MAX gives NULL for a user with no settlements.
        /// </summary>
        public DateTime? GetUserMaxSettlementDate(int UserID) => Scalar<DateTime>("SELECT MAX(EndDate) FROM Settlement WHERE UserID = @UserID", new { UserID });
        /// <summary>
        /// Uses the same tier rule as the gift lookup, applied to ValidityTimeBasedOnChargeAmount.
        /// </summary>
        public int? GetValidityTimeBaseOnChargeDuration(long ChargeAmount) => Scalar<int>("SELECT TOP 1 ValidityDuration FROM ValidityTimeBasedOnChargeAmount WHERE MinValue <= @ChargeAmount ORDER BY MinValue DESC", new { ChargeAmount });
        /// <summary>
        /// Hands the insert to a new ChargeTransactionTableAdapter given this adapter's Connection
        /// and Transaction, so it takes part in whatever transaction this adapter is using.
        /// </summary>
        public object InsertChargeTransaction(int CardID, DateTime DateTime, long Amount, int UserID, short? ValidDuration, int? CustomerID, DateTime? CreditExpireDate, DateTime? FirstCreditDate)
            => new ChargeTransactionTableAdapter { Connection = this.Connection, Transaction = this.Transaction }.InsertChargeTransaction(CardID, DateTime, Amount, UserID, ValidDuration, CustomerID, CreditExpireDate, FirstCreditDate);
        /// <summary>
        /// The same statement as CustomerTableAdapter.UpdateCustomerCardID.
        /// </summary>
        public int UpdateCustomerCardID(int? CardID, int CustomerID) => Execute("UPDATE Customer SET CardID = @CardID WHERE ID = @CustomerID", new { CardID, CustomerID });
        /// <summary>
        /// Changes only Status.
        /// </summary>
        public int UpdateCustomerStatus(bool Status, int CustomerID) => Execute("UPDATE Customer SET Status = @Status WHERE ID = @CustomerID", new { Status, CustomerID });
    }

    /// <summary>
    /// Provides the searchable list of refunds, with card serial number, user and customer names,
    /// and the amounts and dates carried with each refund.
    /// </summary>
    public class RefundListTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The amount filters look only at CreditAmount, not at the gift or transfer amounts. The
        /// derived table r lets the WHERE clause use the name aliases. Dates are inclusive at the
        /// start and exclusive at the end, newest first.
        /// </summary>
        public DS.RefundListDataTable GetFilteredRefundTransactions(long? FromAmount, long? ToAmount, DateTime? FromDateTime, DateTime? ToDateTime, string UserFullName, string CustomerFullName, int? CardID)
            => Fill<DS.RefundListDataTable>("SELECT * FROM (SELECT t.ID, t.CardID, c.SerialNumber, t.DateTime, u.FirstName + N' ' + u.LastName AS UserFullName, cu.FirstName + N' ' + cu.LastName AS CustomerFullName, t.GiftExpireDate, t.TransferExpireDate, t.CreditExpireDate, t.FirstGiftDate, t.FirstCreditDate, t.CreditAmount, t.GiftCreditAmount, t.TransferCreditAmount FROM RefundTransaction t JOIN Card c ON c.ID = t.CardID JOIN [User] u ON u.ID = t.UserID LEFT JOIN Customer cu ON cu.ID = t.CustomerID) r"
                + " WHERE (@FromAmount IS NULL OR CreditAmount >= @FromAmount) AND (@ToAmount IS NULL OR CreditAmount <= @ToAmount) AND (@FromDateTime IS NULL OR DateTime >= @FromDateTime) AND (@ToDateTime IS NULL OR DateTime < @ToDateTime) AND (@UserFullName IS NULL OR UserFullName LIKE N'%' + @UserFullName + N'%') AND (@CustomerFullName IS NULL OR CustomerFullName LIKE N'%' + @CustomerFullName + N'%') AND (@CardID IS NULL OR CardID = @CardID) ORDER BY DateTime DESC",
                new { FromAmount, ToAmount, FromDateTime, ToDateTime, UserFullName, CustomerFullName, CardID });
    }

    /// <summary>
    /// Handles CRUD for single refunds, each storing the card's amounts and dates at refund time.
    /// </summary>
    public class RefundTransactionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Column list with FROM.
        /// </summary>
        private const string Columns = "ID, DateTime, UserID, CardID, CustomerID, GiftExpireDate, TransferExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, CreditAmount, GiftCreditAmount, TransferCreditAmount FROM RefundTransaction";
        /// <summary>
        /// Deletes one refund by ID.
        /// </summary>
        public int DeleteRefundTransaction(int ID) => Execute("DELETE FROM RefundTransaction WHERE ID = @ID", new { ID });
        /// <summary>
        /// The card's latest refund. Ties on DateTime go to the higher ID.
        /// </summary>
        public DS.RefundTransactionDataTable GetCardLastRefundTransaction(int CardID) => Fill<DS.RefundTransactionDataTable>("SELECT TOP 1 " + Columns + " WHERE CardID = @CardID ORDER BY DateTime DESC, ID DESC", new { CardID });
        /// <summary>
        /// One refund by key.
        /// </summary>
        public DS.RefundTransactionDataTable GetRefundTransaction(int ID) => Fill<DS.RefundTransactionDataTable>("SELECT " + Columns + " WHERE ID = @ID", new { ID });
        /// <summary>
        /// Returns the new refund ID, boxed, from SCOPE_IDENTITY in the same batch.
        /// </summary>
        public object InsertRefundTransaction(DateTime DateTime, int UserID, int CardID, int? CustomerID, DateTime? GiftExpireDate, DateTime? TransferExpireDate, DateTime? CreditExpireDate, DateTime? FirstGiftDate, DateTime? FirstCreditDate, long CreditAmount, long GiftCreditAmount, long TransferCreditAmount)
            => Value("INSERT INTO RefundTransaction (DateTime, UserID, CardID, CustomerID, GiftExpireDate, TransferExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, CreditAmount, GiftCreditAmount, TransferCreditAmount) VALUES (@DateTime, @UserID, @CardID, @CustomerID, @GiftExpireDate, @TransferExpireDate, @CreditExpireDate, @FirstGiftDate, @FirstCreditDate, @CreditAmount, @GiftCreditAmount, @TransferCreditAmount); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new { DateTime, UserID, CardID, CustomerID, GiftExpireDate, TransferExpireDate, CreditExpireDate, FirstGiftDate, FirstCreditDate, CreditAmount, GiftCreditAmount, TransferCreditAmount });
    }

    /// <summary>
    /// Holds an alias for each relay output, keyed by RelayID and RelayIndex.
    /// </summary>
    public class RelayDetailsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The key columns use =, while Alias is compared through INTERSECT so that a null original
        /// alias can match a null stored alias.
        /// </summary>
        public int Delete(int Original_RelayID, byte Original_RelayIndex, string Original_Alias) => Execute("DELETE FROM RelayDetails WHERE RelayID = @Original_RelayID AND RelayIndex = @Original_RelayIndex AND EXISTS (SELECT Alias INTERSECT SELECT @Original_Alias)", new { Original_RelayID, Original_RelayIndex, Original_Alias });
        /// <summary>
        /// Every alias row.
        /// </summary>
        public DS.RelayDetailsDataTable GetAllRelayDetails() => Fill<DS.RelayDetailsDataTable>("SELECT RelayID, RelayIndex, Alias FROM RelayDetails");
        /// <summary>
        /// The row for one relay output, if there is one.
        /// </summary>
        public DS.RelayDetailsDataTable GetRelayDetailByRelayIdAndRelayIndex(int RelayID, byte RelayIndex) => Fill<DS.RelayDetailsDataTable>("SELECT RelayID, RelayIndex, Alias FROM RelayDetails WHERE RelayID = @RelayID AND RelayIndex = @RelayIndex", new { RelayID, RelayIndex });
        /// <summary>
        /// Every output row of one relay.
        /// </summary>
        public DS.RelayDetailsDataTable GetRelayDetailsByRelayId(int RelayID) => Fill<DS.RelayDetailsDataTable>("SELECT RelayID, RelayIndex, Alias FROM RelayDetails WHERE RelayID = @RelayID", new { RelayID });
        /// <summary>
        /// Nothing is returned.
        /// </summary>
        public int InsertRelayDetails(int RelayID, byte RelayIndex, string Alias) => Execute("INSERT INTO RelayDetails (RelayID, RelayIndex, Alias) VALUES (@RelayID, @RelayIndex, @Alias)", new { RelayID, RelayIndex, Alias });
        /// <summary>
        /// A count above 0 means the relay and index pair already has a row.
        /// </summary>
        public int? ScalarQueryGetDuplicateRelayDetail(byte RelayIndex, int RelayID) => Scalar<int>("SELECT COUNT(*) FROM RelayDetails WHERE RelayID = @RelayID AND RelayIndex = @RelayIndex", new { RelayIndex, RelayID });
        /// <summary>
        /// Can move the row to another RelayID or RelayIndex. The match uses only the original key,
        /// not the alias.
        /// </summary>
        public int UpdateRelayDetail(int RelayID, byte RelayIndex, string Alias, int Original_RelayID, byte Original_RelayIndex) => Execute("UPDATE RelayDetails SET RelayID = @RelayID, RelayIndex = @RelayIndex, Alias = @Alias WHERE RelayID = @Original_RelayID AND RelayIndex = @Original_RelayIndex", new { RelayID, RelayIndex, Alias, Original_RelayID, Original_RelayIndex });
    }

    /// <summary>
    /// Stores the relay count of each device type.
    /// </summary>
    public class RelayInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The row for one device type, or an empty table.
        /// </summary>
        public DS.RelayInfoDataTable GetRelayInfoByDeviceTypeId(int DeviceTypeID) => Fill<DS.RelayInfoDataTable>("SELECT DeviceTypeID, RelayCount FROM RelayInfo WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// Adds a device type's count.
        /// </summary>
        public int Insert(int DeviceTypeID, int RelayCount) => Execute("INSERT INTO RelayInfo (DeviceTypeID, RelayCount) VALUES (@DeviceTypeID, @RelayCount)", new { DeviceTypeID, RelayCount });
        /// <summary>
        /// Can also change the key DeviceTypeID. The row is found by Original_DeviceTypeID.
        /// </summary>
        public int UpdateRelayInfo(int DeviceTypeID, int RelayCount, int Original_DeviceTypeID) => Execute("UPDATE RelayInfo SET DeviceTypeID = @DeviceTypeID, RelayCount = @RelayCount WHERE DeviceTypeID = @Original_DeviceTypeID", new { DeviceTypeID, RelayCount, Original_DeviceTypeID });
    }

    /// <summary>
    /// Reads and writes named setting values.
    /// </summary>
    public class SettingTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the raw object from the Value column for one name.
        /// </summary>
        public object GetSettingByName(string Name) => Value("SELECT Value FROM Setting WHERE Name = @Name", new { Name });
        /// <summary>
        /// Every setting.
        /// </summary>
        public DS.SettingDataTable GetSettings() => Fill<DS.SettingDataTable>("SELECT Name, Value FROM Setting");
        /// <summary>
        /// Updates only an existing name. An unknown name matches no row, and no row is added.
        /// </summary>
        public int UpdateSetting(string Value, string Name) => Execute("UPDATE Setting SET Value = @Value WHERE Name = @Name", new { Value, Name });
    }

    /// <summary>
    /// Stores each user's cash settlements. EndDate marks the end of a settled period.
    /// </summary>
    public class SettlementTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes every settlement of the user with exactly that EndDate.
        /// </summary>
        public int DeleteSettlement(int UserID, DateTime EndDate) => Execute("DELETE FROM Settlement WHERE UserID = @UserID AND EndDate = @EndDate", new { UserID, EndDate });
        /// <summary>
        /// The same query as QueriesTableAdapter.GetUserMaxSettlementDate.
        /// </summary>
        public DateTime? GetUserMaxSettlementDate(int UserID) => Scalar<DateTime>("SELECT MAX(EndDate) FROM Settlement WHERE UserID = @UserID", new { UserID });
        /// <summary>
        /// Remaining is stored next to Amount, for GetUserLastSettlementRemaining to read later.
        /// </summary>
        public int InsertSettlement(int UserID, DateTime DateTime, long Amount, long Remaining, DateTime EndDate) => Execute("INSERT INTO Settlement (UserID, DateTime, Amount, Remaining, EndDate) VALUES (@UserID, @DateTime, @Amount, @Remaining, @EndDate)", new { UserID, DateTime, Amount, Remaining, EndDate });
    }

    /// <summary>
    /// Lists the output codes each device type supports, with a description.
    /// </summary>
    public class SupportedOutputTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Clears every row, with no WHERE.
        /// </summary>
        public int DeleteAllSuportedOutputs() => Execute("DELETE FROM SupportedOutput");
        /// <summary>
        /// The outputs of one device type.
        /// </summary>
        public DS.SupportedOutputDataTable GetDeviceTypeSupportedOutputs(int DeviceTypeID) => Fill<DS.SupportedOutputDataTable>("SELECT DeviceTypeID, OutputCode, Description FROM SupportedOutput WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// Adds one output code. Nothing is returned.
        /// </summary>
        public int InsertSuportedOutput(int DeviceTypeID, int OutputCode, string Description) => Execute("INSERT INTO SupportedOutput (DeviceTypeID, OutputCode, Description) VALUES (@DeviceTypeID, @OutputCode, @Description)", new { DeviceTypeID, OutputCode, Description });
    }

    /// <summary>
    /// Handles login-related columns of [User]: password check, lockout counters, check-in time and
    /// session token.
    /// </summary>
    public class UserExtraTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Compares the stored password bytes exactly. MAX over no matching rows is NULL, and
        /// ISNULL turns that into 0, so a failed check gives 0 rather than an empty result.
        /// </summary>
        public int? CheckPassword(string UserName, byte[] Password) => Scalar<int>("SELECT ISNULL(MAX(ID), 0) FROM [User] WHERE UserName = @UserName AND Password = @Password", new { UserName, Password });
        /// <summary>
        /// Aliases CheckingTime as CheckinTime to suit the typed table. No match gives an empty
        /// table.
        /// </summary>
        public DS.UserExtraDataTable GetUserByUserName(string UserName) => Fill<DS.UserExtraDataTable>("SELECT ID, UserName, Status, LockoutDate, FailCount, LastFailDate, CheckingTime AS CheckinTime, Token FROM [User] WHERE UserName = @UserName", new { UserName });
        /// <summary>
        /// Clears the token, so GetUserByToken no longer finds this user.
        /// </summary>
        public int Logout(int ID) => Execute("UPDATE [User] SET Token = NULL WHERE ID = @ID", new { ID });
        /// <summary>
        /// The same statement as UserTableAdapter.UpdateUserCheckingTime.
        /// </summary>
        public int UpdateChecktinTime(DateTime CheckingTime, int ID) => Execute("UPDATE [User] SET CheckingTime = @CheckingTime WHERE ID = @ID", new { CheckingTime, ID });
        /// <summary>
        /// Writes all four lockout fields together. Null dates or status clear those columns.
        /// </summary>
        public int UpdateExtraData(DateTime? LockoutDate, byte FailCount, DateTime? LastFailDate, bool? Status, int ID) => Execute("UPDATE [User] SET LockoutDate = @LockoutDate, FailCount = @FailCount, LastFailDate = @LastFailDate, Status = @Status WHERE ID = @ID", new { LockoutDate, FailCount, LastFailDate, Status, ID });
        /// <summary>
        /// Stores the session token bytes.
        /// </summary>
        public int UpdateToken(byte[] Token, int ID) => Execute("UPDATE [User] SET Token = @Token WHERE ID = @ID", new { Token, ID });
    }

    /// <summary>
    /// Handles CRUD, search and reporting for users. Password and Token are kept out of the
    /// concurrency checks.
    /// </summary>
    public class UserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Also includes FROM. Returns Password and Token as well.
        /// </summary>
        private const string Columns = "ID, UserName, Password, FirstName, LastName, Status, AccessTemplateID, Token, CheckingTime FROM [User]";
        /// <summary>
        /// Sets the new password only where the stored bytes equal OldPassword. A wrong old
        /// password matches no row and nothing changes.
        /// </summary>
        public int ChangePassword(byte[] NewPassword, byte[] OldPassword, int ID) => Execute("UPDATE [User] SET Password = @NewPassword WHERE ID = @ID AND Password = @OldPassword", new { NewPassword, OldPassword, ID });
        /// <summary>
        /// Compares names, status and template with NULLs counted as equal. Password, Token and
        /// CheckingTime may change without blocking the delete.
        /// </summary>
        public int Delete(int Original_ID, string Original_UserName, string Original_FirstName, string Original_LastName, bool? Original_Status, int Original_AccessTemplateID)
            => Execute("DELETE FROM [User] WHERE ID = @Original_ID AND EXISTS (SELECT UserName, FirstName, LastName, Status, AccessTemplateID INTERSECT SELECT @Original_UserName, @Original_FirstName, @Original_LastName, @Original_Status, @Original_AccessTemplateID)", new { Original_ID, Original_UserName, Original_FirstName, Original_LastName, Original_Status, Original_AccessTemplateID });
        /// <summary>
        /// The exclude-self duplicate check on UserName.
        /// </summary>
        public int? GetDuplicateUser(string UserName, int? ID) => Scalar<int>("SELECT TOP 1 ID FROM [User] WHERE UserName = @UserName AND (@ID IS NULL OR ID <> @ID)", new { UserName, ID });
        /// <summary>
        /// The name fields match by substring. Status and template match exactly when set.
        /// </summary>
        public DS.UserDataTable GetFilteredUsers(string UserName, string FirstName, string LastName, bool? Status, int? AccessTemplateID)
            => Fill<DS.UserDataTable>("SELECT " + Columns + " WHERE (@UserName IS NULL OR UserName LIKE N'%' + @UserName + N'%') AND (@FirstName IS NULL OR FirstName LIKE N'%' + @FirstName + N'%') AND (@LastName IS NULL OR LastName LIKE N'%' + @LastName + N'%') AND (@Status IS NULL OR Status = @Status) AND (@AccessTemplateID IS NULL OR AccessTemplateID = @AccessTemplateID)", new { UserName, FirstName, LastName, Status, AccessTemplateID });
        /// <summary>
        /// IDList is a comma-separated string of user IDs, or null for every user. Each charge is
        /// paired with the gift that has the same card and exact DateTime. TransferAmount and
        /// DiscountAmount are constants, so the rows carry the same amount columns as
        /// GetFilteredCardsOrderByNumber. TotalAmount treats missing sums as 0, so a user with
        /// charges of 1000 and no gifts gets 1000. Rows are sorted by last name, then first name.
        /// </summary>
        public DS.UserDataTable GetFilteredUsersOrderByName(string IDList) => Fill<DS.UserDataTable>("SELECT u.ID, u.UserName, u.FirstName, u.LastName, u.AccessTemplateID, SUM(c.Amount) AS CreditAmount, SUM(g.Amount) AS GiftAmount, CAST(NULL AS bigint) AS TransferAmount, ISNULL(SUM(c.Amount), 0) + ISNULL(SUM(g.Amount), 0) AS TotalAmount, CAST(0 AS bigint) AS DiscountAmount FROM [User] u LEFT JOIN ChargeTransaction c ON c.UserID = u.ID LEFT JOIN GiftCreditTransaction g ON g.CardID = c.CardID AND g.DateTime = c.DateTime WHERE @IDList IS NULL OR u.ID IN (SELECT CAST(value AS int) FROM STRING_SPLIT(@IDList, ',')) GROUP BY u.ID, u.UserName, u.FirstName, u.LastName, u.AccessTemplateID ORDER BY u.LastName, u.FirstName", new { IDList });
        /// <summary>
        /// One user by ID.
        /// </summary>
        public DS.UserDataTable GetUser(int ID) => Fill<DS.UserDataTable>("SELECT " + Columns + " WHERE ID = @ID", new { ID });
        /// <summary>
        /// Compares the token bytes exactly. A cleared (NULL) token never matches.
        /// </summary>
        public DS.UserDataTable GetUserByToken(byte[] Token) => Fill<DS.UserDataTable>("SELECT " + Columns + " WHERE Token = @Token", new { Token });
        /// <summary>
        /// Counts every user.
        /// </summary>
        public int? GetUserCount() => Scalar<int>("SELECT COUNT(*) FROM [User]");
        /// <summary>
        /// Returns the new user ID, boxed.
        /// </summary>
        public object InsertUser(string UserName, byte[] Password, string FirstName, string LastName, bool? Status, int AccessTemplateID) => Value("INSERT INTO [User] (UserName, Password, FirstName, LastName, Status, AccessTemplateID) VALUES (@UserName, @Password, @FirstName, @LastName, @Status, @AccessTemplateID); SELECT CAST(SCOPE_IDENTITY() AS int)", new { UserName, Password, FirstName, LastName, Status, AccessTemplateID });
        /// <summary>
        /// Clears every user's token in one statement.
        /// </summary>
        public int ResetAllUserToken() => Execute("UPDATE [User] SET Token = NULL");
        /// <summary>
        /// Sets a password without checking the old one, unlike ChangePassword.
        /// </summary>
        public int ResetPassword(byte[] Password, int ID) => Execute("UPDATE [User] SET Password = @Password WHERE ID = @ID", new { Password, ID });
        public int Update(string UserName, byte[] Password, string FirstName, string LastName, bool? Status, int AccessTemplateID, int Original_ID, string Original_UserName, string Original_FirstName, string Original_LastName, bool? Original_Status, int Original_AccessTemplateID)
            => Execute("UPDATE [User] SET UserName = @UserName, Password = ISNULL(@Password, Password), FirstName = @FirstName, LastName = @LastName, Status = @Status, AccessTemplateID = @AccessTemplateID WHERE ID = @Original_ID AND EXISTS (SELECT UserName, FirstName, LastName, Status, AccessTemplateID INTERSECT SELECT @Original_UserName, @Original_FirstName, @Original_LastName, @Original_Status, @Original_AccessTemplateID)",
                new { UserName, Password, FirstName, LastName, Status, AccessTemplateID, Original_ID, Original_UserName, Original_FirstName, Original_LastName, Original_Status, Original_AccessTemplateID });
        /// <summary>
        /// Sets CheckingTime only.
        /// </summary>
        public int UpdateUserCheckingTime(DateTime CheckingTime, int ID) => Execute("UPDATE [User] SET CheckingTime = @CheckingTime WHERE ID = @ID", new { CheckingTime, ID });
        /// <summary>
        /// A null Status is written as NULL.
        /// </summary>
        public int UpdateUserStatus(bool? Status, int ID) => Execute("UPDATE [User] SET Status = @Status WHERE ID = @ID", new { Status, ID });
    }

    /// <summary>
    /// Holds the validity-duration tiers, where each MinValue gives a ValidityDuration.
    /// </summary>
    public class ValidityTimeBasedOnChargeAmountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Clears every tier, with no WHERE.
        /// </summary>
        public int DeleteAllValidities() => Execute("DELETE FROM ValidityTimeBasedOnChargeAmount");
        /// <summary>
        /// Tiers from the lowest MinValue up.
        /// </summary>
        public DS.ValidityTimeBasedOnChargeAmountDataTable GetValidityTimeBasedOnChargeAmounts() => Fill<DS.ValidityTimeBasedOnChargeAmountDataTable>("SELECT MinValue, ValidityDuration FROM ValidityTimeBasedOnChargeAmount ORDER BY MinValue");
        /// <summary>
        /// Adds one tier. Nothing here checks for a duplicate MinValue.
        /// </summary>
        public int InsertValidity(long MinValue, int ValidityDuration) => Execute("INSERT INTO ValidityTimeBasedOnChargeAmount (MinValue, ValidityDuration) VALUES (@MinValue, @ValidityDuration)", new { MinValue, ValidityDuration });
    }
}
