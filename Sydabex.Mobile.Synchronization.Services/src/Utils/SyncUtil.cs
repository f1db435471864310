/*
 * Works out which local entity types the mobile client may edit by reflecting over the sync models
 * assembly. GetEditableSyncModelTypes collects the PostBase and PutBase subclasses defined in
 * PostBase's assembly, keeping one per simple name. GetLocalyEditableEntityTypes splits that list
 * by base class and passes each half to GetEntitiesFromPostModels or GetEntitiesFromPutModels,
 * which turn model names into types through fixed switch tables. Post results come first in the
 * returned list, followed by Put results. IsIdExist is a separate check on a table name that
 * returns false only for AssetServiceForecast.
 */
using Sydabex.Mobile.Synchronization.Domain;
using Sydabex.Core.Shared.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
using Sydabex.Sync.Models.Post;

namespace Sydabex.Mobile.Synchronization.Services.Utils
{
	/// <summary>
	/// Holds no fields, so every call repeats the reflection or table lookup and nothing is cached
	/// between calls.
	/// </summary>
	public static class SyncUtil
	{

		public static List<Type> GetLocalyEditableEntityTypes()
		{

			// The reflected list feeds both halves below. If it is empty, the method throws
			// NotImplementedException instead of returning an empty list.
			var modelsList = SyncUtil.GetEditableSyncModelTypes();
			if (!modelsList.Any())
			{
				throw new NotImplementedException();
			}

			//Get all the models that inherit from PostBase, each one of them represent a table to be edited in the Sydabex DB

			var filteredPostModels = modelsList.Where(item => item.IsSubclassOf(typeof(PostBase))).ToList();
			// The filter above excludes PostBase itself. Each remaining Post model's name must
			// have a case in GetEntitiesFromPostModels, or the whole call throws.
			var newTypes = SyncUtil.GetEntitiesFromPostModels(filteredPostModels);

			//Get all the models that inherit from PutBase,each one of them represent a table to be edited in the Sydabex DB
			var filteredPutModels = modelsList.Where(item => item.IsSubclassOf(typeof(Sydabex.Sync.Models.Put.PutBase))).ToList();
			// Put results are appended after the Post results. Because the source list holds one
			// entry per name, a given name lands in only one of the two halves.
			newTypes.AddRange(SyncUtil.GetEntitiesFromPutModels(filteredPutModels));
			return newTypes;
		}

		/// <summary>
		/// Maps each Put model to the local type it edits by matching only its simple Name, so
		/// namespaces play no part. Output follows input order, with one entry per input except for
		/// skipped names.
		/// </summary>
		public static List<Type> GetEntitiesFromPutModels(List<TypeInfo> putModelsList)
		{
			
			// Null or empty input returns a new empty list instead of throwing.
			if (putModelsList == null || !putModelsList.Any())
			{
				return new List<Type>();
			}

			List<Type> newTypes = new List<Type>();

			foreach (TypeInfo putModel in putModelsList)
			{
				// nameof yields only the bare identifier; for example,
				// nameof(Domain.Models.Orders.ServiceOrder) is "ServiceOrder". Each case therefore
				// compares against a plain class name.
				switch (putModel.Name)
				{
					case nameof(Address):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Commons.Address));
						break;
					case nameof(Asset):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.Asset));
						break;
					case nameof(AssetServiceRecord):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetServiceRecord));
						break;
					case nameof(AssetVendor):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetVendor));
						break;
					case nameof(AssetSystemComponent):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetSystemComponent));
						break;
					case nameof(MeasurementCondition):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementCondition));
						break;
					case nameof(EmployeeToolSelection):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.EmployeeToolSelection));
						break;
					// Unlike most cases, Measurement maps to the Put sync model type rather than
					// to the domain Measurement type.
					case nameof(Domain.Models.Measurements.Measurement):
						newTypes.Add(typeof(Sydabex.Sync.Models.Put.Measurements.Measurement));
						break;
					case nameof(Domain.Models.Measurements.MeasurementBatch):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementBatch));
						break;
					case nameof(Domain.Models.Measurements.MeasurementConditionFactor):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementConditionFactor));
						break;
					case nameof(Domain.Models.Measurements.MeasurementField):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementField));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPoint):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPoint));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPointToolRange):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPointToolRange));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPointTolerance):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPointTolerance));
						break;
					case nameof(Domain.Models.Measurements.MeasurementSet):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementSet));
						break;
					case nameof(Domain.Models.Measurements.MeasurementTool):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementTool));
						break;
					case nameof(Domain.Models.Orders.ServiceOrder):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrder));
						break;
					case nameof(Domain.Models.Orders.ServiceContract):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceContract));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItem):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItem));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemPart):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemPart));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemTask):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemTask));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderTask):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderTask));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemField):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemField));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemStatusHistory):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemStatusHistory));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderNote):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderNote));
						break;
					case nameof(Domain.Models.Schedules.ScheduleCategory):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Schedules.ScheduleCategory));
						break;
					// AssetServiceForecast is recognised but adds nothing, so the output can be
					// shorter than the input.
					case nameof(AssetServiceForecast):
						break;
					// A Put model name with no case throws NotImplementedException carrying that
					// name. Adding a Put model class to the assembly therefore requires adding a
					// case here.
					default:
						throw new NotImplementedException(putModel.Name);
				}
			}

			return newTypes;
		}

		/// <summary>
		/// Post counterpart of GetEntitiesFromPutModels with its own table. Name matching, null or
		/// empty handling and ordering work the same way, but the set of names differs.
		/// </summary>
		public static List<Type> GetEntitiesFromPostModels(List<TypeInfo> postModelsList)
		{
			if (postModelsList == null || !postModelsList.Any())
			{
				return new List<Type>();
			}

			List<Type> newTypes = new List<Type>();

			foreach (TypeInfo postModel in postModelsList)
			{
				switch (postModel.Name)
				{
					case nameof(Employee):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee));
						break;
					// Measurement maps to the Post sync model type, not to the domain type.
					case nameof(Domain.Models.Measurements.Measurement):
						newTypes.Add(typeof(Sydabex.Sync.Models.Post.Measurements.Measurement));
						break;
					case nameof(Domain.Models.Measurements.MeasurementBatch):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementBatch));
						break;
					case nameof(Domain.Models.Measurements.MeasurementCondition):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementCondition));
						break;
					case nameof(Domain.Models.Measurements.MeasurementConditionFactor):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementConditionFactor));
						break;
					case nameof(Domain.Models.Measurements.MeasurementField):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementField));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPoint):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPoint));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPointToolRange):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPointToolRange));
						break;
					case nameof(Domain.Models.Measurements.MeasurementPointTolerance):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementPointTolerance));
						break;
					case nameof(Domain.Models.Measurements.MeasurementSet):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementSet));
						break;
					case nameof(Domain.Models.Measurements.MeasurementTool):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Measurements.MeasurementTool));
						break;
					case nameof(AssetServiceRecord):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetServiceRecord));
						break;
					case nameof(AssetServiceSchedule):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Schedules.AssetServiceSchedule));
						break;
					// ServiceOrder likewise resolves to the Post sync model rather than to the
					// domain ServiceOrder.
					case nameof(Domain.Models.Orders.ServiceOrder):
						newTypes.Add(typeof(Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrder));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItem):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItem));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemPart):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemPart));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderItemTask):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemTask));
						break;
					case nameof(Domain.Models.Orders.ServiceOrderTask):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderTask));
						break;
					// DataReservation is both the matched name and the returned type, taken from
					// the Post models namespace.
					case nameof(Sydabex.Sync.Models.Post.DataReservation):
						newTypes.Add(typeof(Sydabex.Sync.Models.Post.DataReservation));
						break;
					case nameof(Domain.Models.Price.ServiceAgreementItem):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Price.ServiceAgreementItem));
						break;
					// Here AssetServiceForecast does yield a type, unlike the Put table, where it
					// is skipped.
					case nameof(AssetServiceForecast):
						newTypes.Add(typeof(Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetServiceForecast));
						break;
					// An unmatched name throws NotImplementedException carrying the model name.
					default:
						throw new NotImplementedException(postModel.Name);
				}
			}

			return newTypes;
		}

		/// <summary>
		/// Scans only the types defined in the assembly that contains PostBase, keeping strict,
		/// possibly indirect, subclasses of PostBase or PutBase. PutBase subclasses in other
		/// assemblies are not seen.
		/// </summary>
		public static List<TypeInfo> GetEditableSyncModelTypes()
		{

			// GroupBy on Name keeps the first type for each simple name in DefinedTypes order. A
			// name used by both a Post and a Put model therefore yields one entry, whichever the
			// assembly lists first.
			List<TypeInfo> PostModelsList = typeof(PostBase).GetTypeInfo().Assembly.DefinedTypes.Where(item => item.IsSubclassOf(typeof(PostBase)) || item.IsSubclassOf(typeof(Sydabex.Sync.Models.Put.PutBase))).GroupBy(item => item.Name, (key, p) =>
				p.FirstOrDefault()).ToList();

			return PostModelsList;
		}
		
		/// <summary>
		/// Returns false only for the exact, case-sensitive name AssetServiceForecast and true for
		/// every other string, null included.
		/// </summary>
		public static bool IsIdExist(string tableName)
		{
			if (tableName == "AssetServiceForecast")
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
