// Stand-in for the xTend API server (CalroTix_xTendAPIService): the operations whose work is more than keeping and
// reading data objects (stock moves, reservations, approvals, tracking ...), each computed from its arguments and the store.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;

namespace xTendServer
{
    /// <summary>The stand-in's record of a started operation: a tracking transaction.</summary>
    public class Transaction
    {
        public Guid Id { get; set; }
        public Guid OperationId { get; set; }
        public Guid? BatchId { get; set; }
        public Guid WorkstationId { get; set; }
        public string Operator { get; set; }
        public List<Item> Items { get; set; }
        public DateTime? PauseTime { get; set; }
        public DateTime? FinishTime { get; set; }
    }

    public static class Domain
    {
        /// <summary>The operations below, by name: each public method taking a <see cref="Call"/>.</summary>
        public static readonly Dictionary<string, Func<Call, object>> Effects = typeof(Domain).GetMethods(BindingFlags.Public | BindingFlags.Static)
            .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Call))
            .ToDictionary(m => m.Name, m => (Func<Call, object>)Delegate.CreateDelegate(typeof(Func<Call, object>), m));

        // UserSecurityServices
        public static object ValidateUserPassword(Call c) => Operations.IsLogin(c.Arg<string>("userName"), c.Arg<string>("password"));

        // ItemServices
        public static object GetItemParent(Call c) => ParentOf(c, ItemOf(c)) ?? throw Error<ItemException>("Item {0} is in no other item.", c.Arg<Guid>("itemId"));

        public static object GetItemChildren(Call c) => Descendants(ItemOf(c), c.Arg<bool>("allDescendants")).ToList();

        public static object GetItemHistoricalRelationships(Call c)
        {
            var item = ItemOf(c);
            var parent = ParentOf(c, item);
            return (parent == null ? new List<HistoricalRelationship>() : new List<HistoricalRelationship> { Relation(parent, RelationshipType.Parent) })
                .Concat(item.Children.Select(i => Relation(i, RelationshipType.Child))).ToList();
        }

        public static object ConsumeItem(Call c)
        {
            var item = ItemOf(c);
            var quantity = c.Arg<double>("quantity");
            if (quantity <= 0 || quantity > item.Quantity)
                throw Error<QuantityException>("Item {0} holds {1}; {2} cannot be consumed.", item.UID, item.Quantity, quantity);
            item.Quantity -= quantity;
            item.Usage += quantity;
            return Touch(item.Quantity == 0 ? Set(item, "Status", ItemStatus.Depleted) : item);
        }

        public static object MoveItem(Call c)
        {
            var item = ItemOf(c);
            var location = c.Store.Find(typeof(StockLocation), c.Arg<string>("locationCode")) ?? throw Store.NotFound(typeof(StockLocation), c.Arg<string>("locationCode"));
            var stock = StockOf(c.Store, location.Entry, 0);
            return Touch(Set(item, "StockLocation", ((StockLocation)location.Obj).StockCode ?? ((StockLocation)location.Obj).Name,
                "StockName", stock == null ? null : stock.Name, "StockedDate", DateTime.Now, "Status", ItemStatus.ItemInStock));
        }

        public static object RemoveItemFromStock(Call c) => Touch(Set(ItemOf(c), "Status", ItemStatus.RemovedFromStock, "StockName", null, "StockLocation", null, "StockedOutDate", DateTime.Now));

        public static object DecommissionItem(Call c) => Touch(Set(ItemOf(c), "Status", ItemStatus.Depleted));

        public static object BlockItem(Call c) => Touch(Set(ItemOf(c), "Status", ItemStatus.OnHold));

        public static object UnblockItem(Call c) => Touch(Set(ItemOf(c), "Status", ItemStatus.Active));

        public static object SplitItem(Call c) => Split(c, ItemOf(c), c.Arg<double>("newItemQuantity"), null);

        public static object SpliceItem(Call c)
        {
            var lead = ItemOf(c, "leadingItemId");
            var extension = ItemOf(c, "extensionItemId");
            if (lead.PartNumber != extension.PartNumber)
                throw Error<ItemException>("Item {0} cannot be spliced onto item {1}.", extension.UID, lead.UID);
            lead.Quantity += extension.Quantity;
            Touch(Set(extension, "Quantity", 0.0, "Status", ItemStatus.Spliced));
            Touch(Set(lead, "IsSpliced", true));
            return lead;
        }

        public static object OpenMSDItem(Call c)
        {
            var item = ItemOf(c);
            return Touch(Set(item, "MSDOpenTime", DateTime.Now, "MSDOpenCounter", item.MSDOpenCounter + 1));
        }

        public static object SealMSDItem(Call c) => Touch(Set(ItemOf(c), "MSDOpenTime", null));

        public static object ResetMSDExposureTime(Call c)
        {
            var item = ItemOf(c);
            return Touch(Set(item, "MSDOpenTime", item.MSDOpenTime == null ? (DateTime?)null : DateTime.Now, "MSDOpenCounter", 0, "MSDExpiredDate", null));
        }

        // KittingServices
        public static object ReserveMaterialsForBatch(Call c) => Reserve(c, new[] { BatchOf(c) }, null, null, null);

        public static object ReserveMaterialsForBatchWithPickingList(Call c) => Reserve(c, new[] { BatchOf(c) }, c.Arg<PickingList>("pickingList"), null, null);

        public static object ReserveMaterialsForBatchGroup(Call c) => Reserve(c, c.Arg<Guid[]>("batchIds").Select(id => c.Find<Batch>(id)).ToArray(), null, null, null);

        public static object ReserveMaterials(Call c) => Reserve(c, new Batch[0], c.Arg<PickingList>("pickingList"), c.Arg<string>("reservationName"), c.Arg<string>("destinationResource"));

        public static object PickItem(Call c)
        {
            Pick(c, Line(c), ItemOf(c, "UID"));
            return null;
        }

        public static object PickItemByQuantity(Call c)
        {
            var line = Line(c);
            var part = Split(c, ItemOf(c, "UID"), c.Arg<double>("quantity"), c.Arg<string>("newUID"));
            Pick(c, line, part);
            return part;
        }

        public static object UnpickItem(Call c)
        {
            var line = Line(c);
            var item = (TransportOrderItem)line.Obj;
            if (item.Status != TransportOrderItemStatus.Picked)
                throw Error<TransportOrderException>("Transport order item {0} is not picked.", item.Id);
            Set(item, "Status", TransportOrderItemStatus.Pending);
            var picked = Item(c, item.UID).Id;
            c.Store.Entries.RemoveAll(e => e.Obj is PickedItem && ((PickedItem)e.Obj).ItemId == picked && e.Links.Contains(Store.Identity(line.Parent.Obj)));
            return null;
        }

        public static object ShortItem(Call c)
        {
            var item = (TransportOrderItem)Line(c).Obj;
            Reserved(c, item.UID, false);
            return Set(item, "Status", TransportOrderItemStatus.Short, "ReservedQuantity", 0.0) == null ? null : null;
        }

        public static object FindSubstituteItem(Call c)
        {
            var line = (TransportOrderItem)Line(c).Obj;
            return Free(c, line.PartNumber).Where(i => i.UID != line.UID).Select(i => New<ReplacementItem>("ItemId", i.Id, "ItemUID", i.UID, "PartNumber", i.PartNumber,
                "PartId", i.PartID ?? Guid.Empty, "ReplacementType", ReplacementPartType.Normal, "ItemQuantity", i.Quantity)).ToList();
        }

        public static object SwapItem(Call c)
        {
            var line = Line(c);
            var old = (TransportOrderItem)line.Obj;
            Reserved(c, old.UID, false);
            Set(old, "Status", TransportOrderItemStatus.Swapped);
            var items = (List<TransportOrderItem>)Store.Get(line.Parent.Obj, "ItemsList");
            var added = c.Arg<ReplacementItem[]>("items").Select(r => Reserved(c, Item(c, r.ItemId).UID, true)).Select(i => New<TransportOrderItem>("UID", i.UID,
                "PartNumber", i.PartNumber, "PartId", i.PartID ?? Guid.Empty, "ReservationType", ReservationType.UID, "Status", TransportOrderItemStatus.Pending,
                "Sequence", items.Count + 1, "ItemQuantity", i.Quantity, "RequiredQuantity", old.RequiredQuantity, "ReservedQuantity", Math.Min(i.Quantity, old.RequiredQuantity))).ToList();
            added.ForEach(Store.Prepare);
            items.AddRange(added);
            return added;
        }

        // ReceivingServices
        public static object ReceiveMatierials(Call c)
        {
            var material = c.Arg<ReceivedMaterial>("material");
            var part = c.Store.Entries.Select(e => e.Obj).OfType<InternalPart>().FirstOrDefault(p => Store.Like(p.PartNumber, material.InternalPartNumber)
                && (string.IsNullOrEmpty(material.InternalPartRevision) || Store.Like(p.Revision, material.InternalPartRevision)))
                ?? throw Error<ReceivingException>("Part {0} {1} is not defined.", material.InternalPartNumber, material.InternalPartRevision);
            if (!string.IsNullOrEmpty(material.Vendor))
                c.Find<Vendor>(material.Vendor);
            var batch = c.Store.Entries.Select(e => e.Obj).OfType<Batch>().FirstOrDefault(b => b.BatchType == BatchType.Receiving && b.Name == material.ReceivingNumber);
            if (batch == null)
                c.Store.Add(batch = New<Batch>("Name", material.ReceivingNumber, "BatchType", BatchType.Receiving, "Status", BatchStatus.Pending, "ReceivingPartId", part.Id,
                    "ReceivingPartNumber", part.PartNumber, "ReceivingPartRevision", part.Revision, "Lot", material.MaterialPurchaseOrderNumber,
                    "Description", string.Format("PO {0} line {1}, vendor {2}", material.MaterialPurchaseOrderNumber, material.MaterialPurchaseOrderLineItem, material.Vendor)));
            batch.Quantity += material.QuantityReceived;
            return batch;
        }

        // AlarmServices
        public static object RunAlarmReaction(Call c)
        {
            var item = string.IsNullOrEmpty(c.Arg<string>("UID")) ? null : ItemOf(c, "UID");
            foreach (var name in new[] { "assemblyId", "processId", "batchId" })
                if (c.Arg<Guid?>(name).HasValue && c.Store.Find(null, c.Arg<Guid?>(name).Value) == null)
                    throw Operations.Missing(name, c.Arg<Guid?>(name).Value);
            Console.WriteLine("Alarm reaction '{0}' run{1}: {2}", c.Arg<string>("alarmReactionName"), item == null ? "" : " for item " + item.UID, c.Arg<string>("cause"));
            return null;
        }

        // ReportingServices
        public static object RunDataTemplate(Call c)
        {
            var template = Template(c);
            var set = new DataSet(template.Name);
            foreach (var source in template.DataSources)
                set.Tables.Add(Table(c, template, source.Id));
            return set;
        }

        public static object RunDataSource(Call c) => Table(c, Template(c), c.Arg<string>("dataSourceId"));

        public static object RunReport(Call c) => Render(c, "reportId", "ReportsList", c.Arg<ReportFormat>("format").ToString());

        public static object RunChart(Call c) => Render(c, "chartId", "ChartsList", c.Arg<ChartFormat>("format").ToString());

        // BOMServices
        public static object ValidateBOM(Call c) => Validate(c, c.Find<PartBase>(c.Arg<Guid>("partId")), c.Arg<BOM>("bom"));

        public static object ImportAndPublishBOM(Call c)
        {
            var part = c.Find<PartBase>(c.Arg<Guid>("partId"));
            var result = Validate(c, part, c.Arg<BOM>("bom"));
            if (result.ResultCode == BOMOperationResultCode.Success)
            {
                foreach (var old in c.Store.Entries.Where(e => e.Obj is BOM && e.Links.Contains(part.Id.ToString())).ToList())
                    c.Store.Unlink(old, part.Id.ToString());
                c.Store.Add(c.Arg<BOM>("bom"), new[] { part.Id.ToString() }, true);
                if (part is InternalPart)
                    ((InternalPart)part).IsAssembly = true;
            }
            return result;
        }

        // ProcessServices, BatchServices: approvals and release
        public static object InitiateAllProcessApprovals(Call c)
        {
            var process = ProcessOf(c);
            Approval(c, process.Id, process.Name, ApprovalItemType.Process);
            process.ProductionStatus = ProcessProductionStatus.PendingApproval;
            return null;
        }

        public static object GetBatchApproval(Call c)
        {
            var batch = BatchOf(c);
            return Approval(c, batch.Id, batch.Name, ApprovalItemType.Batch);
        }

        public static object GetPendingApprovals(Call c)
        {
            if (!Operations.IsUser(c.Arg<string>("userName")))
                c.Find<User>(c.Arg<string>("userName"));
            return c.Store.Entries.Select(e => e.Obj).OfType<ApprovalItem>().Where(a => a.ApprovalStatus == ApprovalStatus.PendingApproval).ToList();
        }

        public static object ExecuteApprovalItemAction(Call c)
        {
            var item = c.Find<ApprovalItem>(c.Arg<Guid>("approvalItemId"));
            if (item.ApprovalStatus != ApprovalStatus.PendingApproval)
                throw Error<ApprovalNotPendingException>("Approval of {0} is {1}, not pending.", item.RelatedName, item.ApprovalStatus);
            var steps = (List<ApprovalStep>)Store.Get(item, "ApprovalStepList");
            var step = steps.FirstOrDefault(s => s.UserGroupName == c.Arg<string>("userGroupName"));
            if (step == null)
                steps.Add(step = new ApprovalStep { UserGroupName = c.Arg<string>("userGroupName") });
            var action = c.Arg<ApprovalStatus>("action");
            ((List<ApprovalAction>)Store.Get(step, "ApprovalActionsList")).Add(new ApprovalAction
                { SignoffUser = c.Arg<string>("userName"), SignoffTime = DateTime.Now, Comments = c.Arg<string>("comments"), ApprovalStatus = action });
            step.ApprovalStatus = action;
            item.ApprovalStatus = steps.Any(s => s.ApprovalStatus == ApprovalStatus.Rejected) ? ApprovalStatus.Rejected
                : steps.All(s => s.ApprovalStatus == ApprovalStatus.Approved) ? ApprovalStatus.Approved : ApprovalStatus.PendingApproval;
            return null;
        }

        public static object ReleaseProcessForProduction(Call c)
        {
            var process = ProcessOf(c);
            var open = c.Store.Entries.Where(e => e.Obj is ApprovalItem && e.Links.Contains(process.Id.ToString()) && ((ApprovalItem)e.Obj).ApprovalStatus != ApprovalStatus.Approved);
            if (open.Any())
                throw Error<NotApprovedException>("Process {0} is not approved.", process.Name);
            process.ProductionStatus = ProcessProductionStatus.ReleasedForProduction;
            return null;
        }

        public static object SetProcessUnderConstruction(Call c)
        {
            ProcessOf(c).ProductionStatus = ProcessProductionStatus.UnderConstruction;
            return null;
        }

        // PackoutServices
        public static object PackItem(Call c)
        {
            var line = c.Arg<PackingListItem>("listItem");
            var box = ItemOf(c, "containerUID");
            var item = ItemOf(c, "itemUID");
            var packed = (List<Item>)Store.Get(box, "ChildrenList");
            if (line != null && !string.IsNullOrEmpty(line.PartNumber) && line.PartNumber != item.PartNumber)
                throw Error<PackingException>("Item {0} is part {1}; the packing list asks for {2}.", item.UID, item.PartNumber, line.PartNumber);
            if (line != null && line.Quantity > 0 && packed.Count(i => i.PartNumber == item.PartNumber) >= line.Quantity)
                throw Error<PackingException>("{0} holds {1} of part {2} already.", box.UID, line.Quantity, item.PartNumber);
            packed.Add(item);
            return Touch(box);
        }

        public static object UnpackItem(Call c)
        {
            var box = ItemOf(c, "containerUID");
            var item = ItemOf(c, "itemUID");
            if (((List<Item>)Store.Get(box, "ChildrenList")).RemoveAll(i => i.Id == item.Id) == 0)
                throw Error<PackingException>("Item {0} is not packed in {1}.", item.UID, box.UID);
            return Touch(box);
        }

        // StationSetupServices
        public static object GetCurrentSetup(Call c) => Setup(c, null);

        public static object GetCurrentSetupWithRequirements(Call c) => Setup(c, Required(c, c.Arg<Guid>("operationId")));

        public static object LoadItem(Call c) => Load(c, ItemOf(c));

        public static object LoadItemByUID(Call c) => Load(c, ItemOf(c, "itemUID"));

        public static object UnloadLocation(Call c) => Unload(c, (s, e) => s.Location != null && s.Location.UID == c.Arg<SetupLocation>("location").UID, c.Arg<SetupLocation>("location").UID);

        public static object UnloadItem(Call c) => Unload(c, (s, e) => s.ActualItem != null && s.ActualItem.Id == c.Arg<Guid>("itemId"), c.Arg<Guid>("itemId"));

        public static object UnloadItemByUID(Call c) => Unload(c, (s, e) => s.ActualItem != null && s.ActualItem.UID == c.Arg<string>("itemUID"), c.Arg<string>("itemUID"));

        public static object UnloadStation(Call c) => Unload(c, (s, e) => e.Links.Contains(c.Arg<Guid>("workstationId").ToString()), null);

        // TrackingServices
        public static object InitializeProduct(Call c) => Initialize(c, BatchOf(c), c.Arg<string>("UID"), 1, ItemClassification.Assembly);

        public static object InitializeProducts(Call c) => c.Arg<string[]>("UIDs").Select(uid => Initialize(c, BatchOf(c), uid, 1, ItemClassification.Assembly)).ToList();

        public static object InitializeQuantity(Call c)
        {
            var batch = BatchOf(c);
            for (int n = 1, made = 0; made < c.Arg<int>("quantity"); n++)
                if (c.Store.Find(typeof(Item), batch.Name + "-" + n) == null && ++made > 0)
                    Initialize(c, batch, batch.Name + "-" + n, 1, ItemClassification.Assembly);
            return null;
        }

        public static object InitializePanel(Call c)
        {
            var batch = BatchOf(c);
            var panel = c.Arg<PCBPanelItem>("panel");
            foreach (var circuit in (List<PCBCircuitItem>)Store.Get(panel, "CircuitList"))
                Initialize(c, batch, circuit.UID, 1, ItemClassification.Assembly, circuit);
            return Initialize(c, batch, panel.UID, 1, ItemClassification.PCBPanel, Set(panel, "IsPanel", true));
        }

        public static object InitializeMaterial(Call c) => Initialize(c, BatchOf(c), c.Arg<string>("UID"), c.Arg<double>("quantity"), ItemClassification.Part);

        public static object InitializeMaterials(Call c) => c.Arg<InitializationItem[]>("UIDs").Select(i => Initialize(c, BatchOf(c), i.UID, i.Quantity, ItemClassification.Part)).ToList();

        public static object ValidateWorkstationSetup(Call c)
        {
            var required = Required(c, c.Arg<Guid>("operationId"));
            var loaded = Setup(c, null).Items;
            var missing = required == null ? new string[0] : required.Items.Where(r => !loaded.Any(s => s.ActualItem != null && s.ActualItem.PartNumber == r.PartNumber)).Select(r => r.PartNumber).ToArray();
            return missing.Length == 0 ? Validation(StartValidationResultCode.Success, "The workstation is set up.")
                : Validation(StartValidationResultCode.NotAllowedAtResource, "Parts not loaded: " + string.Join(", ", missing));
        }

        public static object ValidateOperatorCertification(Call c)
        {
            var name = c.Arg<string>("operatorUserName");
            return Operations.IsUser(name) || c.Store.Find(typeof(User), name) != null ? Validation(StartValidationResultCode.Success, name + " may run the operation.")
                : Validation(StartValidationResultCode.OperatorNotCertified, string.Format("There is no user {0}.", name));
        }

        public static object ValidateStartOperation(Call c)
        {
            var node = c.Store.Find(typeof(Item), c.Arg<string>("UID"));
            if (node == null)
                return Validation(StartValidationResultCode.NotFound, string.Format("There is no item {0}.", c.Arg<string>("UID")));
            return Expect(c, Next(c, (Item)node.Obj), c.Arg<Guid>("operationId"));
        }

        public static object ValidateStartOperationQuantity(Call c)
        {
            var free = Unfinished(c, BatchOf(c).Id, c.Find<Operation>(c.Arg<Guid>("operationId")).Id);
            return c.Arg<int>("quantity") > free.Count || c.Arg<int>("quantity") <= 0
                ? Validation(StartValidationResultCode.InvalidQuantity, string.Format("{0} items of the batch can start the operation.", free.Count))
                : Validation(StartValidationResultCode.Success, "The quantity can start.");
        }

        public static object StartOperation(Call c) => Start(c, c.Arg<Guid>("operationId"), new List<Item> { ItemOf(c, "UID") }, null);

        public static object StartOperationQuantity(Call c) => Start(c, c.Arg<Guid>("operationId"), Take(c), c.Arg<Guid>("batchId"));

        public static object PauseOperation(Call c)
        {
            Transaction(c).PauseTime = c.Arg<DateTime>("pauseTime");
            return null;
        }

        public static object FinishOperation(Call c) => Finish(c, Transaction(c), c.Arg<DateTime>("finishTime"));

        public static object FinishOperationQuantity(Call c) => Finish(c, Transaction(c), c.Arg<DateTime>("finishTime"));

        public static object TrackThroughOperation(Call c) => Track(c, Start(c, c.Arg<Guid>("operationId"), new List<Item> { ItemOf(c, "UID") }, null));

        public static object TrackQuantityThroughOperation(Call c) => Track(c, Start(c, c.Arg<Guid>("operationId"), Take(c), c.Arg<Guid>("batchId")));

        public static object RecordNewItemData(Call c)
        {
            var first = Transaction(c).Items.First();
            foreach (var data in c.Arg<TrackedDataItem[]>("newDataItems").Where(d => d.ItemId == null))
            {
                data.ItemId = first.Id;
                data.ItemUID = first.UID;
            }
            return Operations.Generic(c);
        }

        public static object RecordUpdatedItemData(Call c)
        {
            Transaction(c);
            foreach (var data in c.Arg<TrackedDataItem[]>("updatedDataItems"))
                if (c.Store.Same(data) == null)
                    throw Store.NotFound(data.GetType(), data);
            return Operations.Generic(c);
        }

        public static object LinkDefectsToSymptom(Call c) => Symptoms(c, (list, s) => { if (!list.Any(x => x.Id == s.Id)) list.Add(s); });

        public static object UnlinkDefectsToSymptom(Call c) => Symptoms(c, (list, s) => list.RemoveAll(x => x.Id == s.Id));

        public static object PrintLabel(Call c)
        {
            var transaction = Transaction(c);
            if (string.IsNullOrEmpty(c.Arg<string>("labelTemplateName")) || string.IsNullOrEmpty(c.Arg<string>("printerName")))
                throw new LabelPrintingException("A label template and a printer are needed.");
            Console.WriteLine("Label '{0}' for {1} sent to printer '{2}'.", c.Arg<string>("labelTemplateName"), string.Join(", ", transaction.Items.Select(i => i.UID)), c.Arg<string>("printerName"));
            return null;
        }

        public static object RecordCapturedMaterials(Call c)
        {
            var transaction = Transaction(c);
            var target = c.Arg<Guid?>("itemId").HasValue ? Item(c, c.Arg<Guid?>("itemId").Value) : transaction.Items.First();
            foreach (var material in c.Arg<RecordedMaterial[]>("materials"))
            {
                var item = material.ItemId.HasValue ? Item(c, material.ItemId.Value) : material.NewItem != null ? (Item)c.Store.Add(material.NewItem).Obj
                    : throw new MissingInformationException("A recorded material needs an item or a new item.");
                if (material.NewAbsoluteQuantity.HasValue)
                    item.Quantity = material.NewAbsoluteQuantity.Value;
                var used = (material.QuantityConsumed ?? 0) + (material.QuantityWasted ?? 0);
                if (used > item.Quantity)
                    throw Error<QuantityException>("Item {0} holds {1}; {2} cannot be used.", item.UID, item.Quantity, used);
                item.Quantity -= used;
                Touch(item.Quantity == 0 ? Set(item, "Status", ItemStatus.Depleted) : item);
                var children = (List<Item>)Store.Get(target, "ChildrenList");
                if (!children.Any(i => i.Id == item.Id))
                    children.Add(item);
            }
            return null;
        }

        public static object LoadSubAssembly(Call c) => LoadSub(c, false);

        public static object ReplaceSubAssembly(Call c) => LoadSub(c, true);

        public static object UnloadSubAssembly(Call c)
        {
            var sub = ItemOf(c, "subAssyItemId");
            var parent = ParentOf(c, sub);
            if (parent == null)
                return SubResult(TrackingResultType.Warning, SubAssemblyLoadResultDetail.AlreadyUnloaded, string.Format("Item {0} is not loaded.", sub.UID), 0);
            ((List<Item>)Store.Get(parent, "ChildrenList")).RemoveAll(i => i.Id == sub.Id);
            return SubResult(TrackingResultType.Success, SubAssemblyLoadResultDetail.Success, string.Format("Item {0} unloaded from {1}.", sub.UID, parent.UID), 0);
        }

        public static object LoadCarrier(Call c)
        {
            var carrier = ItemOf(c, "carrierId");
            var loaded = (List<Item>)Store.Get(carrier, "ChildrenList");
            if (loaded.Count > 0)
                throw Error<CarrierLoadedException>("Carrier {0} is loaded.", carrier.UID);
            loaded.AddRange(c.Arg<string[]>("itemUIDs").Select(uid => Item(c, uid)));
            return Touch(carrier);
        }

        public static object LoadCarrierPosition(Call c)
        {
            var carrier = ItemOf(c, "carrierId");
            var loaded = (List<Item>)Store.Get(carrier, "ChildrenList");
            if (c.Arg<int>("position") != loaded.Count + 1)
                throw Error<PositionException>("Carrier {0} holds {1} items; position {2} cannot be loaded.", carrier.UID, loaded.Count, c.Arg<int>("position"));
            loaded.Add(ItemOf(c, "itemUID"));
            return Touch(carrier);
        }

        public static object UnloadCarrier(Call c)
        {
            var carrier = ItemOf(c, "carrierId");
            ((List<Item>)Store.Get(carrier, "ChildrenList")).Clear();
            return Touch(carrier);
        }

        public static object RemoveFromCarrierByPosition(Call c)
        {
            var carrier = ItemOf(c, "carrierId");
            var loaded = (List<Item>)Store.Get(carrier, "ChildrenList");
            if (c.Arg<int>("position") < 1 || c.Arg<int>("position") > loaded.Count)
                throw Error<PositionException>("Carrier {0} has no position {1}.", carrier.UID, c.Arg<int>("position"));
            loaded.RemoveAt(c.Arg<int>("position") - 1);
            return Touch(carrier);
        }

        public static object GetNextOperation(Call c) => Next(c, ItemOf(c, "UID"));

        public static object LookupOperationByWorkstation(Call c) => Next(c, ItemOf(c, "UID"));

        public static object RecordIndirectTouchTime(Call c)
        {
            var batch = BatchOf(c);
            if (string.IsNullOrEmpty(c.Arg<string>("trackingCode")))
                throw new TrackingCodeNotFoundException("A tracking code is needed.");
            if (c.Arg<DateTime>("finish") < c.Arg<DateTime>("start"))
                throw new InvalidParameterException("The indirect time finishes before it starts.");
            Console.WriteLine("Indirect time '{0}' on batch {1}: {2} by {3}.", c.Arg<string>("trackingCode"), batch.Name, c.Arg<DateTime>("finish") - c.Arg<DateTime>("start"), c.Arg<string>("operatorUserName"));
            return null;
        }

        #region Helpers

        static T Error<T>(string format, params object[] args) where T : Exception
        {
            return (T)Activator.CreateInstance(typeof(T), string.Format(format, args));
        }

        static Item ItemOf(Call c, string argument = "itemId")
        {
            return Item(c, c.Arg<object>(argument));
        }

        static Batch BatchOf(Call c)
        {
            return c.Find<Batch>(c.Arg<Guid>("batchId"));
        }

        static Process ProcessOf(Call c)
        {
            return c.Find<Process>(c.Arg<Guid>("processId"));
        }

        static T New<T>(params object[] members)
        {
            return Set((T)Activator.CreateInstance(typeof(T), true), members);
        }

        /// <summary>Sets members by name (name, value, name, value ...), internal setters too.</summary>
        static T Set<T>(T o, params object[] members)
        {
            for (int i = 0; i < members.Length; i += 2)
                Store.Set(o, (string)members[i], members[i + 1]);
            return o;
        }

        static object Touch(object o)
        {
            Store.Set(o, "LastModifiedTime", DateTime.Now);
            return null;
        }

        /// <summary>The item whose id or UID (or alias UID) is the key.</summary>
        static Item Item(Call c, object key)
        {
            var node = c.Store.Find(typeof(Item), key) ?? c.Store.All().FirstOrDefault(n => n.Obj is Item && n.Parent == null && n.Entry.Links.Contains(key.ToString()));
            if (node == null)
                throw Store.NotFound(typeof(Item), key);
            return (Item)node.Obj;
        }

        static Item ParentOf(Call c, Item item)
        {
            return c.Store.All().Select(n => n.Obj).OfType<Item>().FirstOrDefault(i => i.Children.Any(child => child.Id == item.Id));
        }

        /// <summary>The items an item holds; with all, those they hold in turn after each.</summary>
        static IEnumerable<Item> Descendants(Item item, bool all)
        {
            return item.Children.SelectMany(i => new[] { i }.Concat(all ? Descendants(i, true) : new Item[0]));
        }

        static HistoricalRelationship Relation(Item item, RelationshipType type)
        {
            return new HistoricalRelationship { RelatedItem = item, RelationshipType = type, InstallTime = item.LastModifiedTime };
        }

        static ResourceBase StockOf(Store store, Entry entry, int depth)
        {
            foreach (var link in entry.Links)
            {
                var node = store.Find(null, link);
                var found = node == null ? null : node.Obj as ResourceBase ?? (depth < 10 ? StockOf(store, node.Entry, depth + 1) : null);
                if (found != null)
                    return found;
            }
            return null;
        }

        static Item Split(Call c, Item item, double quantity, string uid)
        {
            if (quantity <= 0 || quantity >= item.Quantity)
                throw Error<QuantityException>("Item {0} holds {1}; {2} cannot be split off.", item.UID, item.Quantity, quantity);
            if (!string.IsNullOrEmpty(uid) && c.Store.Find(typeof(Item), uid) != null)
                throw Error<DuplicateItemException>("Item {0} exists.", uid);
            for (int n = 1; string.IsNullOrEmpty(uid); n++)
                if (c.Store.Find(typeof(Item), item.UID + "-" + n) == null)
                    uid = item.UID + "-" + n;
            var part = Set(Store.Clone(item), "Id", Guid.Empty, "ChildrenList", new List<Item>(), "IsReserved", false);
            part.UID = uid;
            part.Quantity = quantity;
            item.Quantity -= quantity;
            Touch(item);
            c.Store.Add(part);
            return part;
        }

        static IEnumerable<Item> Free(Call c, string partNumber)
        {
            return c.Store.Entries.Select(e => e.Obj).OfType<Item>().Where(i => i.PartNumber == partNumber && !i.IsReserved && i.Quantity > 0
                && (i.Status == ItemStatus.Active || i.Status == ItemStatus.ItemInStock)).OrderBy(i => i.FIFOTimeStamp ?? i.LastModifiedTime);
        }

        static Item Reserved(Call c, string uid, bool reserved)
        {
            var node = string.IsNullOrEmpty(uid) ? null : c.Store.Find(typeof(Item), uid);
            return node == null ? null : Set((Item)node.Obj, "IsReserved", reserved);
        }

        /// <summary>
        /// Reserves stored items for the picking list (given, or that of each batch): one transport order per kit group,
        /// an order item per reserved item, oldest first; a part short fails unless missing parts are allowed.
        /// </summary>
        static List<TransportOrder> Reserve(Call c, Batch[] batches, PickingList list, string name, string destination)
        {
            var lines = list != null ? list.Items : batches.SelectMany(b => (c.Store.Entries.Select(e => e.Obj as PickingList).FirstOrDefault(p => p != null && c.Store.EntryOf(p).Links.Contains(b.Id.ToString()))
                ?? throw Error<PickListGenerationException>("Batch {0} has no picking list.", b.Name)).Items).ToList();
            name = name ?? string.Join(", ", batches.Select(b => b.Name));
            var reservation = Guid.NewGuid();
            var taken = new HashSet<Item>();
            var orders = new List<TransportOrder>();
            foreach (var line in lines)
            {
                var order = orders.FirstOrDefault(o => o.KitGroup == line.KitGroup);
                if (order == null)
                    orders.Add(order = New<TransportOrder>("ReservationId", reservation, "OrderNumber", string.Format("{0}-{1}", name, c.Store.Entries.Count(e => e.Obj is TransportOrder) + orders.Count + 1),
                        "Description", name, "KitGroup", line.KitGroup, "DestinationResource", destination ?? name, "Status", TransportOrderStatus.Pending, "Priority", TransportOrderPriority.Normal,
                        "OrderType", batches.Length > 0 ? TransportOrderType.ProductionBatch : TransportOrderType.Generic));
                var items = (List<TransportOrderItem>)Store.Get(order, "ItemsList");
                var needed = line.Quantity;
                foreach (var item in Free(c, line.PartNumber).Where(i => !taken.Contains(i) && (string.IsNullOrEmpty(line.PartRevision) || i.PartRevision == line.PartRevision)))
                {
                    if (needed <= 0)
                        break;
                    taken.Add(item);
                    var orderItem = New<TransportOrderItem>("UID", item.UID, "PartNumber", item.PartNumber, "PartId", item.PartID ?? Guid.Empty, "ReservationType", ReservationType.UID,
                        "Status", TransportOrderItemStatus.Pending, "Sequence", items.Count + 1, "ItemQuantity", item.Quantity, "RequiredQuantity", line.Quantity, "ReservedQuantity", Math.Min(needed, item.Quantity));
                    ((List<Guid>)Store.Get(orderItem, "PickingListItemIdList")).Add(line.Id);
                    items.Add(orderItem);
                    needed -= item.Quantity;
                    if (order.SourceResource == null)
                        Set(order, "SourceResource", item.StockName);
                }
                if (needed > 0 && !c.Arg<bool>("allowMissingParts"))
                    throw Error<ReservationException>("{0} of part {1} cannot be reserved.", needed, line.PartNumber);
                if (needed > 0)
                    items.Add(New<TransportOrderItem>("PartNumber", line.PartNumber, "ReservationType", ReservationType.Quantity, "Status", TransportOrderItemStatus.Short,
                        "Sequence", items.Count + 1, "RequiredQuantity", line.Quantity, "ReservedQuantity", line.Quantity - needed));
            }
            foreach (var item in taken)
                Set(item, "IsReserved", true);
            foreach (var order in orders)
                c.Store.Add(order, batches.Select(b => b.Id.ToString()).Concat(new[] { name }));
            return orders;
        }

        /// <summary>The transport order item of the call, with the order holding it as parent.</summary>
        static Node Line(Call c)
        {
            return c.Store.Find(typeof(TransportOrderItem), c.Arg<Guid>("transportOrderItemId")) ?? throw Error<TransportOrderException>("There is no transport order item {0}.", c.Arg<Guid>("transportOrderItemId"));
        }

        static void Pick(Call c, Node line, Item item)
        {
            var orderItem = (TransportOrderItem)line.Obj;
            var order = (TransportOrder)line.Parent.Obj;
            if (orderItem.PartNumber != item.PartNumber || orderItem.Status == TransportOrderItemStatus.Picked)
                throw Error<TransportOrderException>("Item {0} (part {1}) cannot be picked for {2} of part {3}.", item.UID, item.PartNumber, orderItem.Status, orderItem.PartNumber);
            if (orderItem.UID != item.UID)
                Reserved(c, orderItem.UID, false);
            Set(orderItem, "UID", item.UID, "Status", TransportOrderItemStatus.Picked);
            Set(item, "IsReserved", true);
            c.Store.Add(New<PickedItem>("SourceResource", order.SourceResource ?? item.StockName, "DestinationResource", order.DestinationResource, "KitGroup", order.KitGroup,
                "PickTime", DateTime.Now, "PickOperator", c.User, "ItemId", item.Id), line.Entry.Links.Concat(new[] { order.Id.ToString() }), true);
        }

        static DataTemplate Template(Call c)
        {
            return c.Find<DataTemplate>(c.Arg<Guid>("templateId"));
        }

        /// <summary>A data source as a table: the stored objects of the type it names, one column per plain member, kept where they have the parameter values.</summary>
        static DataTable Table(Call c, DataTemplate template, string id)
        {
            var source = template.DataSources.FirstOrDefault(d => d.Id == id) ?? throw Error<InvalidParameterException>("Data template {0} has no data source {1}.", template.Name, id);
            var type = Store.DataTypes.FirstOrDefault(t => t.Name == source.Id || t.Name == source.Name) ?? throw Error<InvalidParameterException>("Data source {0} names no kind of data.", id);
            var columns = Store.Members(type).Where(m => Store.ElementOf(Store.TypeOf(m)) == null && !Store.IsData(Store.TypeOf(m))).ToList();
            var table = new DataTable(source.Name ?? source.Id);
            columns.ForEach(m => table.Columns.Add(m.Name, typeof(string)));
            var filters = (c.Arg<ParameterValue[]>("parameters") ?? new ParameterValue[0]).Where(p => p.DataSourceId == null || p.DataSourceId == source.Id).ToList();
            foreach (var filter in filters.Where(f => !table.Columns.Contains(f.ParameterId)))
                throw Error<InvalidParameterException>("Data source {0} has no parameter {1}.", id, filter.ParameterId);
            foreach (var o in c.Store.Candidates(type).Select(n => n.Obj))
            {
                var row = columns.Select(m => Store.Get(o, m)).Select(v => v == null ? null : v is DateTime ? ((DateTime)v).ToString("s") : v.ToString()).ToArray();
                if (filters.All(f => f.Values.Any(v => v != null && Store.Like(row[table.Columns.IndexOf(f.ParameterId)], v.ToString()))))
                    table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>A report or chart of a data template: its data sources' tables as HTML or CSV text.</summary>
        static FileContent Render(Call c, string idName, string list, string format)
        {
            var template = Template(c);
            var id = c.Arg<Guid>(idName);
            var named = Store.Flatten(Store.Get(template, list)).FirstOrDefault(r => Store.Identity(r) == id.ToString()) ?? throw Operations.Missing(idName, id);
            var name = (string)Store.Get(named, "Name");
            var text = new StringBuilder();
            var tables = template.DataSources.Select(s => Table(c, template, s.Id)).ToList();
            if (format == "HTML")
            {
                text.AppendFormat("<html><body><h1>{0}</h1>", WebUtility.HtmlEncode(name));
                foreach (var table in tables)
                    text.AppendFormat("<h2>{0}</h2><table><tr><th>{1}</th></tr>{2}</table>", WebUtility.HtmlEncode(table.TableName),
                        string.Join("</th><th>", table.Columns.Cast<DataColumn>().Select(col => WebUtility.HtmlEncode(col.ColumnName))),
                        string.Concat(table.Rows.Cast<DataRow>().Select(r => "<tr><td>" + string.Join("</td><td>", r.ItemArray.Select(v => WebUtility.HtmlEncode(v as string))) + "</td></tr>")));
                text.Append("</body></html>");
            }
            else if (format == "CSV" || format == "SimpleText")
                foreach (var table in tables)
                {
                    text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(col => Csv(col.ColumnName))));
                    foreach (DataRow row in table.Rows)
                        text.AppendLine(string.Join(",", row.ItemArray.Select(v => Csv(v as string))));
                }
            else
                throw Error<InvalidParameterException>("The stand-in makes {0} as HTML or CSV, not {1}.", name, format);
            var extension = format == "HTML" ? ".html" : format == "CSV" ? ".csv" : ".txt";
            return New<FileContent>("FileItem", New<FileItem>("Id", id, "Name", name, "FileName", name + extension, "Extension", extension),
                "Base64FileData", Convert.ToBase64String(Encoding.UTF8.GetBytes(text.ToString())));
        }

        static string Csv(string value)
        {
            return value == null ? "" : value.IndexOfAny(new[] { ',', '"', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Checks a BOM: each line's internal part must be defined, each item number used once.</summary>
        static BOMOperationResults Validate(Call c, PartBase part, BOM bom)
        {
            var issues = new List<BOMIssue>();
            foreach (var line in bom.LineItems.Where(l => l.Part == null || !c.Store.Entries.Any(e => e.Obj is InternalPart && ((InternalPart)e.Obj).PartNumber == l.Part.PartNumber)))
                issues.Add(New<BOMIssue>("IssueType", BOMIssueType.MissingIntenralPartNumber, "IssueSeverity", BOMIssueSeverity.Error, "RelevantLineItemsList", new List<BOMLineItem> { line },
                    "ErrorMessage", string.Format("Line {0} of the BOM of {1}: internal part {2} is not defined.", line.ItemNumber, part.PartNumber, line.Part == null ? null : line.Part.PartNumber)));
            foreach (var same in bom.LineItems.Where(l => l.ItemNumber != null).GroupBy(l => l.ItemNumber).Where(g => g.Count() > 1))
                issues.Add(New<BOMIssue>("IssueType", BOMIssueType.DuplicateLineItem, "IssueSeverity", BOMIssueSeverity.Warning, "RelevantLineItemsList", same.ToList(),
                    "ErrorMessage", string.Format("Line {0} of the BOM of {1} is there {2} times.", same.Key, part.PartNumber, same.Count())));
            return New<BOMOperationResults>("ResultCode", issues.Any(i => i.IssueSeverity == BOMIssueSeverity.Error) ? BOMOperationResultCode.ValidationFailure : BOMOperationResultCode.Success,
                "BOMIssuesList", issues);
        }

        /// <summary>The approval of a process or batch: the one linked to it, else a new pending one.</summary>
        static ApprovalItem Approval(Call c, Guid id, string name, ApprovalItemType type)
        {
            var found = c.Store.Entries.Where(e => e.Links.Contains(id.ToString())).Select(e => e.Obj as ApprovalItem).LastOrDefault(a => a != null && a.ApprovalItemType == type);
            if (found == null || (type == ApprovalItemType.Process && found.ApprovalStatus != ApprovalStatus.PendingApproval))
                c.Store.Add(found = new ApprovalItem { RelatedName = name, ApprovalItemType = type, ApprovalStatus = ApprovalStatus.PendingApproval }, new[] { id.ToString() });
            return found;
        }

        static RequiredSetup Required(Call c, Guid operationId)
        {
            c.Find<Operation>(operationId);
            return c.Store.Entries.Where(e => e.Obj is RequiredSetup && e.Links.Contains(operationId.ToString())).Select(e => (RequiredSetup)e.Obj).FirstOrDefault();
        }

        /// <summary>What is loaded on a workstation, with, where given, the required items not loaded.</summary>
        static StationSetup Setup(Call c, RequiredSetup required)
        {
            var station = c.Find<ResourceBase>(c.Arg<Guid>("workstationId")).Id;
            var items = c.Store.Entries.Where(e => e.Obj is StationSetupItem && e.Links.Contains(station.ToString())).Select(e => (StationSetupItem)e.Obj).ToList();
            if (required != null)
                items.AddRange(required.Items.Where(r => !items.Any(s => s.ActualItem != null && s.ActualItem.PartNumber == r.PartNumber)).Select(r => New<StationSetupItem>("RequiredItem", r)));
            return New<StationSetup>("WorkstationId", station, "Items", items);
        }

        static object Load(Call c, Item item)
        {
            var location = c.Arg<SetupLocation>("location");
            var required = Required(c, c.Arg<Guid>("operationId"));
            var need = required == null ? null : required.Items.FirstOrDefault(r => r.PartNumber == item.PartNumber);
            if (required != null && need == null)
                throw Error<StationSetupException>("The operation does not need part {0} of item {1}.", item.PartNumber, item.UID);
            if (location == null || location.WorkstationId == null)
                throw new MissingInformationException("A setup location on a workstation is needed.");
            c.Find<ResourceBase>(location.WorkstationId.Value);
            c.Store.Entries.RemoveAll(e => e.Obj is StationSetupItem && ((StationSetupItem)e.Obj).Location.UID == location.UID && e.Links.Contains(location.WorkstationId.ToString()));
            c.Store.Add(New<StationSetupItem>("Location", location, "RequiredItem", need, "ActualItem", item), new[] { location.WorkstationId.ToString() }, true);
            return null;
        }

        static object Unload(Call c, Func<StationSetupItem, Entry, bool> which, object what)
        {
            if (c.Store.Entries.RemoveAll(e => e.Obj is StationSetupItem && which((StationSetupItem)e.Obj, e)) == 0 && what != null)
                throw Error<StationSetupException>("{0} is not loaded.", what);
            return null;
        }

        static Item Initialize(Call c, Batch batch, string uid, double quantity, ItemClassification kind, Item item = null)
        {
            if (string.IsNullOrEmpty(uid))
                throw new InitializationException("A UID is needed.");
            if (c.Store.Find(typeof(Item), uid) != null)
                throw Error<DuplicateItemException>("Item {0} exists.", uid);
            var partId = kind == ItemClassification.Part ? batch.ReceivingPartId ?? batch.AssemblyId : batch.AssemblyId;
            var part = partId == null ? null : c.Store.Find(typeof(PartBase), partId.Value);
            item = Set(item ?? new Item(), "UID", uid, "Classification", kind, "Quantity", quantity, "InitialQuantity", (int)quantity, "PartID", partId,
                "ActiveBatchId", batch.Id, "ActiveBatch", batch.Name, "CompletedStatus", CompletedStatus.Incomplete);
            if (part != null)
                Set(item, "PartNumber", ((PartBase)part.Obj).PartNumber, "PartRevision", ((PartBase)part.Obj).Revision);
            c.Store.Add(item);
            return item;
        }

        static StartValidationResult Validation(StartValidationResultCode code, string message)
        {
            return new StartValidationResult { ResultCode = code, Message = message };
        }

        static StartValidationResult Expect(Call c, Guid next, Guid operation)
        {
            if (next == operation)
                return Validation(StartValidationResultCode.Success, "The item may start the operation.");
            var expected = next == Guid.Empty ? null : c.Find<Operation>(next);
            var result = Validation(StartValidationResultCode.InvalidOperation, expected == null ? "The item has no operation left." : "The item is due at " + expected.Name + ".");
            result.ExpectedOperationId = next == Guid.Empty ? null : next.ToString();
            result.ExpectedOperationName = expected == null ? null : expected.Name;
            return result;
        }

        static Transaction Transaction(Call c)
        {
            return c.Find<Transaction>(c.Arg<Guid>("transactionId"));
        }

        static IEnumerable<Transaction> Transactions(Call c)
        {
            return c.Store.Entries.Select(e => e.Obj).OfType<Transaction>();
        }

        /// <summary>The operations of an item's process (that of its batch), in order.</summary>
        static List<Operation> Route(Call c, Item item)
        {
            var batch = item.ActiveBatchId == null ? null : c.Store.Find(typeof(Batch), item.ActiveBatchId.Value);
            var process = batch == null ? null : c.Store.Find(typeof(Process), ((Batch)batch.Obj).ProcessId);
            var flow = process == null ? null : ((Process)process.Obj).PrimaryProcessFlow;
            return flow == null ? new List<Operation>() : flow.Operations.OrderBy(o => o.Sequence)
                .SelectMany(o => o is OperationGroup ? ((OperationGroup)o).Operations.OrderBy(g => g.Sequence).ToArray() : new[] { (Operation)o }).ToList();
        }

        static bool Done(Call c, Item item, Guid operation)
        {
            return Transactions(c).Any(t => t.OperationId == operation && t.FinishTime != null && t.Items.Any(i => i.Id == item.Id));
        }

        /// <summary>The first operation of the item's route it has not finished; Guid.Empty when none is left.</summary>
        static Guid Next(Call c, Item item)
        {
            return Route(c, item).Select(o => o.Id).FirstOrDefault(o => !Done(c, item, o));
        }

        static List<Item> Unfinished(Call c, Guid batch, Guid operation)
        {
            return c.Store.Entries.Select(e => e.Obj).OfType<Item>().Where(i => i.ActiveBatchId == batch && !Done(c, i, operation)).ToList();
        }

        static List<Item> Take(Call c)
        {
            var free = Unfinished(c, BatchOf(c).Id, c.Arg<Guid>("operationId"));
            if (c.Arg<int>("quantity") <= 0 || c.Arg<int>("quantity") > free.Count)
                throw Error<QuantityException>("{0} items of the batch can run the operation, not {1}.", free.Count, c.Arg<int>("quantity"));
            return free.Take(c.Arg<int>("quantity")).ToList();
        }

        static StartResult Start(Call c, Guid operation, List<Item> items, Guid? batch)
        {
            c.Find<Operation>(operation);
            var result = New<StartResult>("ResultType", TrackingResultType.Success, "TrackingItemsList", items.Select(i => new TrackingItem { ItemId = i.Id, ItemUID = i.UID }).ToList());
            var open = Transactions(c).FirstOrDefault(t => t.FinishTime == null && t.Items.Any(i => items.Any(j => j.Id == i.Id)));
            if (open != null)
                return Set(result, "TransactionId", open.Id, "IsExistingTransaction", true, "ResultCode", StartResultCode.OpenProductTransactionExists, "ResultType", TrackingResultType.Warning);
            if (items.All(i => Done(c, i, operation)))
                return Set(result, "ResultCode", StartResultCode.OperationAlreadyCompleted, "ResultType", TrackingResultType.Warning);
            var transaction = new Transaction { OperationId = operation, BatchId = batch, WorkstationId = c.Arg<Guid>("workstationId"), Operator = c.Arg<string>("operatorUserName"), Items = items };
            c.Store.Add(transaction);
            return Set(result, "TransactionId", transaction.Id, "ResultCode", StartResultCode.Success);
        }

        static FinishResult Finish(Call c, Transaction transaction, DateTime time)
        {
            if (transaction.FinishTime != null)
                return New<FinishResult>("ResultType", TrackingResultType.Warning, "ResultCode", FinishResultCode.AlreadyFinished);
            var exit = c.Arg<Guid?>("exitPathwayId");
            if (exit.HasValue && !c.Find<Operation>(transaction.OperationId).ExitPathways.Any(p => p.Id == exit.Value))
                throw Error<PathwayException>("The operation has no exit pathway {0}.", exit);
            var code = c.Arg<string>("statusCode");
            transaction.FinishTime = time;
            foreach (var item in transaction.Items)
                Touch(Set(item, "LastTransactionStatusEnum", string.IsNullOrEmpty(code) ? TransactionStatus.Passed : TransactionStatus.StatusCode,
                    "LastTransactionStatus", string.IsNullOrEmpty(code) ? "Passed" : code, "CompletedStatus", Next(c, item) == Guid.Empty ? CompletedStatus.Complete : CompletedStatus.Incomplete));
            return New<FinishResult>("ResultType", TrackingResultType.Success, "ResultCode", FinishResultCode.Success);
        }

        static TrackingResult Track(Call c, StartResult start)
        {
            if (start.ResultCode != StartResultCode.Success)
                return New<TrackingResult>("ResultType", start.ResultType, "StartResult", start);
            var finish = Finish(c, c.Find<Transaction>(start.TransactionId.Value), c.Arg<DateTime>("finishTime"));
            return New<TrackingResult>("ResultType", finish.ResultType, "StartResult", start, "FinishResult", finish);
        }

        static object Symptoms(Call c, Action<List<Symptom>, Symptom> change)
        {
            Transaction(c);
            var symptom = c.Find<Symptom>(c.Arg<Guid>("symptomId"));
            foreach (var id in c.Arg<Guid[]>("defectIds"))
                change((List<Symptom>)Store.Get(c.Find<Defect>(id), "SymptomList"), symptom);
            return null;
        }

        /// <summary>Loads a sub-assembly into an item (the transaction's, if none is given) after the checks asked for.</summary>
        static SubAssemblyLoadResult LoadSub(Call c, bool replace)
        {
            var transaction = Transaction(c);
            var parent = c.Arg<Guid?>("parentItemId").HasValue ? Item(c, c.Arg<Guid?>("parentItemId").Value) : transaction.Items.First();
            var sub = ItemOf(c, "subAssyItemId");
            var checks = c.Arg<SubAssemblyLoadVerifications>("verifications");
            var children = (List<Item>)Store.Get(parent, "ChildrenList");
            if (ParentOf(c, sub) != null)
                return SubResult(TrackingResultType.Error, SubAssemblyLoadResultDetail.ExistingSubInPosition, string.Format("Item {0} is loaded in {1}.", sub.UID, ParentOf(c, sub).UID), 0);
            if (checks.HasFlag(SubAssemblyLoadVerifications.VerifyStatus) && sub.Status != ItemStatus.Active)
                return SubResult(TrackingResultType.Error, SubAssemblyLoadResultDetail.Success, string.Format("Item {0} is {1}.", sub.UID, sub.Status), SubAssemblyLoadVerifications.VerifyStatus);
            if (checks.HasFlag(SubAssemblyLoadVerifications.VerifyCompleted) && sub.CompletedStatus != CompletedStatus.Complete)
                return SubResult(TrackingResultType.Error, SubAssemblyLoadResultDetail.Success, string.Format("Item {0} is not complete.", sub.UID), SubAssemblyLoadVerifications.VerifyCompleted);
            if (replace)
                children.RemoveAll(i => i.PartNumber == sub.PartNumber);
            children.Add(sub);
            Touch(parent);
            return SubResult(TrackingResultType.Success, SubAssemblyLoadResultDetail.Success, string.Format("Item {0} loaded into {1}.", sub.UID, parent.UID), 0);
        }

        static SubAssemblyLoadResult SubResult(TrackingResultType type, SubAssemblyLoadResultDetail detail, string message, SubAssemblyLoadVerifications failed)
        {
            return New<SubAssemblyLoadResult>("ResultType", type, "ResultDetails", detail, "Message", message, "FailedVerifications", failed);
        }

        #endregion
    }
}
