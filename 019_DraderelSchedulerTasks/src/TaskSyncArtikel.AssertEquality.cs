namespace Draderel.Scheduler.Tasks
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	using Draderel.Addon;
	using Draderel.Common;
	using Draderel.Common.Database;
	using Draderel.Common.Database.Unicorn;
	using Draderel.Common.Enums;
	using Draderel.Common.Exceptions;
	using Draderel.Common.Interface;
	using Draderel.Common.Logging;
	using Draderel.Common.Utils;

	using Draderel.Marketplace;

	using Draderel.Scheduler;

	using Utils;
	
	/// <summary>
	/// This task launches the actual sycn of products.
	/// </summary>
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/** current task type */
		private static readonly Type CurrentTaskType = typeof(TaskSyncArtikel);


		/**
		 * Checks, if all errors have been processed for a given variant.
		 *
		 * @param unicorn master unicorn instance data
		 * @param shop shop unicorn instance data
		 * @param vako wawi instance vako object
		 *
		 * @return true, if all errors have been processed
		 */
		private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, VakoArtikel vako)
		{
			this.CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();
			
			// Variants with two or fewer stored errors count as handled without asking the
			// marketplace.
			var uVariant = UVariant.GetOrCreate(unicorn, shop, vako, true);
			if(uVariant.ErrorCount <= 2)
				return true;

			foreach(var errorCode in uVariant.ErrorCodes)
			{
				if(!this.marketplace.HandleError(vako, errorCode))
					return false;
			}

			return true;
		}
		
		/**
		 * Parse errors and warnings and decide, if they may be ignored.
		 *
		 * @param errorCode error code
		 *
		 * @return true, if all errors and warnings have been processed
		 */
		private bool HandleError(Kategorie kategorie, long errorCode)
		{
			return true;
		}
		
		/**
		 * Verifies if the errors and warnings of a given kategorie were dealt with.
		 *
		 * @param unicorn database class
		 * @param shop the shop this kategorie belongs to
		 * @param kategorie the kategorie itself
		 *
		 * @return true, if all errors have been processed
		 */
		private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
		{
			this.CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			var category = UKategorie.GetOrCreate(unicorn, shop, kategorie);
			foreach(var errorCode in category.ErrorCodes)
			{
				if(!this.marketplace.HandleError(kategorie, errorCode))
					return false;

				if(!this.HandleError(kategorie, errorCode))
					return false;
			}

			// Codes are cleared and saved only once every code was accepted. An early false return
			// leaves them stored for the next run.
			category.ErrorCodes.Clear();
			unicorn.Save(category);
			return true;
		}


		/** Validates an artikel against the marketplace's rules and passes it on, if it is valid */
		protected void Assert<T>(DatabaseConnector unicorn, T t, Action<T> onValid) where T : Artikel
		{
			var novakoChildlisting = t.FunktionsAttribute.Get("novakochildlisting").DecodeBool(false);

			// A parent with variants may be handed to onValid here, without running its own rule
			// checks below.
			if(t.VakoArtikel.Count > 0 && !(t is VakoArtikel))
			{
				if(this.marketplace.Supports(Features.Vakozuordnungen) ||
					(this.marketplace.Supports(Features.EmulatedVakozuordnungen) && this.ShopSettings.ForceEmulatedVakos))
				{
					if(!this.ShopSettings.NoVakoChildListing && !novakoChildlisting)
					{
						onValid.Invoke(t);
						return;
					}
				}
			}
			
			this.CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			// Stays false only when the base check throws. That path is then recorded as an error
			// even if no item errors came back.
			var valid = false;
			var errors = new List<ItemError>();
			var error = string.Empty;
			var errorCodes = new List<Int64>();
			
			try
			{
				errors = t.Assert(this.marketplace.AssertBase());
				error = errors.Map(x => x.Message).Implode("; ");
				errorCodes = errors.Map<ItemError, long>(x => x.Code);

				valid = true;
			}
			catch(Exception err)
			{
				Log.Warning(err.Message, this.Shop);

				valid = false;
				error = err.ToString();
				// Adds a generic asserting code so the failure is stored with a code even when the
				// check produced no item errors.
				errorCodes.Add(ItemError.Sonstiges.ErrorOnAsserting.Code);
			}

			// Marketplace artikel rules run only after the base rules pass without errors.
			if(valid && errors.Count == 0)
			{
				//Make sure there's always a portal and therefore a language for translation
				if(t.PortalId.IsNullOrEmpty(false))
				{
					try
					{
						// The fallback portal is set before the artikel rules run so translation
						// has a language. If setting it fails, this is logged verbosely and
						// checking goes on.
						t.PortalFallbackId = this.ShopSettings.FallbackPortalId;
					}
					catch(Exception err)
					{
						Log.Verbose(err.Message, this.Shop);
					}
				}

				try
				{
					errors = t.Assert(this.marketplace.AssertArtikel());
					error = errors.Map(x => x.Message).Implode("; ");
					errorCodes = errors.Map<ItemError, long>(x => x.Code);
				}
				catch(Exception err)
				{
					Log.Warning(err.Message, this.Shop);

					error = err.ToString();
					errorCodes.Add(ItemError.Sonstiges.ErrorOnAsserting.Code);
				}
				
				if(errors.Count == 0 && errorCodes.Count == 0)
				{
					onValid.Invoke(t);
					return;
				}
				

				// The branch follows the generic T, not the runtime type. A VakoArtikel passed
				// with T as Artikel is stored as an artikel error.
				if(typeof(VakoArtikel).IsAssignableFrom(typeof(T)))
				{
					UVariant.Error(unicorn, this.Shop, t as VakoArtikel, ErrorValue.AssertError, error, errorCodes, false);

					Log.Transaction("Assert error: variant/vako {0}", t);
				}
				else
				{
					UArtikel.Error(unicorn, this.Shop, t, ErrorValue.AssertError, error, errorCodes, false);

					Log.Transaction("Assert error: artikel {0}", t);
				}
			}
			else
			{
				if(typeof(VakoArtikel).IsAssignableFrom(typeof(T)))
				{
					UVariant.Error(unicorn, this.Shop, t as VakoArtikel, ErrorValue.AssertError, error, errorCodes, false);

					Log.Transaction("Assert error: variant/vako {0}", t);
				}
				else
				{
					UArtikel.Error(unicorn, this.Shop, t, ErrorValue.AssertError, error, errorCodes, false);

					Log.Transaction("Assert error: artikel {0}", t);
				}
			}
		}
		
		/// <summary>
		/// Checks a variant against the base rules only. Exceptions from the check are not caught
		/// here.
		/// </summary>
		protected void Assert(DatabaseConnector unicorn, Artikel artikel, VakoArtikel vakoArtikel, Action<VakoArtikel> onValid)
		{
			this.CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			var errors = vakoArtikel.Assert(this.marketplace.AssertBase());
			var error = errors.Map(x => x.Message).Implode("; ");
			var errorCodes = errors.Map<ItemError, long>(x => x.Code);

			if(errors.Count == 0)
			{
				onValid.Invoke(vakoArtikel);
				return;
			}

			UVariant.Error(unicorn, this.Shop, vakoArtikel, ErrorValue.AssertError, error, errorCodes, false);
			Log.Transaction("Assert error on {0}: {1}", vakoArtikel, error);
		}

		
		public override bool Equals(object obj)
		{
			var other = obj as TaskSyncArtikel;
			// Two tasks are equal when the base considers them equal and their sync types collide.
			// Full collides with every type, so a Full task equals a task of any other sync type.
			return other != null
					&& base.Equals(obj)
					&& this.Collides(this._syncType, other._syncType);
		}
		
		private bool Collides(SyncType a, SyncType b)
		{
			return this.CollidesWith(a, b) || this.CollidesWith(b, a);
		}

		private bool CollidesWith(SyncType a, SyncType b)
		{
			return a == b || a == SyncType.Full || b == SyncType.Full;
		}
		
		public override int GetHashCode()
		{
			// Joins the parts with ":" into one key, e.g. "TaskSyncArtikel:<marketplace>:<shop
			// id>:4:1:<sync type>", and hashes that string.
			return (new Object[] { CurrentTaskType.Name, this.Shop.Marketplace, this.Shop.Id, this.Split.Modulo, this.Split.Id, this._syncType }).Implode(":").GetHashCode();
		}
		
		public override string ToString()
		{
			// Gives e.g. "TaskSyncArtikel [Full] (id % 4 = 1)".
			return "{0} [{1}] (id % {2} = {3})".FormatString(CurrentTaskType.Name, this._syncType, this.Split.Modulo, this.Split.Id);
		}
	}
}
