/*
 * Base for scheduled article tasks bound to one shop and one modulo split, holding a Wawi
 * connector built from the shop's JtlAccess and a Unicorn connector built from a UnicornLogin.
 * Status rows are written through UTask and keyed by shop, task type, task name and Split.Id. Save
 * stores the executor that later SetJob calls reuse, so Save has to run first for SetJob to report
 * an executor. OnDestroy disposes both connectors. Equality and hashing use only the base task,
 * Shop and Split.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public abstract class TaskArtikel : Task, IEquatable<TaskArtikel>
    {
        private static readonly Type CurrentTaskType = typeof(TaskArtikel);
        private const string CurrentTaskName = "TaskArtikel";

        protected readonly DatabaseConnector Wawi;
        protected readonly DatabaseConnector Unicorn = new DatabaseConnector(new UnicornLogin());

        protected readonly UShop Shop;
        protected readonly ApplicationSettings ApplicationSettings;
        protected readonly ShopSettings ShopSettings;
        protected readonly ModuloSplit Split;

        protected TaskArtikel(UShop shop, ShopSettings shopSettings, ApplicationSettings applicationSettings, ModuloSplit split)
        {
            // Field initializers run before the constructor body, so Unicorn already exists and
            // can be used to load the settings when none are passed.
            if (applicationSettings == null)
                applicationSettings = SettingsConnector.LoadSettings(Unicorn);

            ApplicationSettings = applicationSettings;

            Shop = shop;
            ShopSettings = shopSettings;
            // shopSettings is dereferenced here, so it must not be null; split is not checked, but
            // Save, SetJob, Delete and ToString all read Split.Id.
            Wawi = new DatabaseConnector(shopSettings.JtlAccess);
            Split = split;
        }

        public override void Save(DatabaseConnector unicorn, string executor, string status)
        {
            try
            {
                // The executor is stored before the write, so later SetJob calls use it even if
                // this write fails.
                lastExecutor = executor;
                UTask.SetJob(unicorn, Shop, CurrentTaskType, CurrentTaskName, Split.Id, executor, status);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Writes what the job does right now into its record, under the executor of the last
        /// Save; failures are only logged.
        /// </summary>
        protected void SetJob(string job)
        {
            try
            {
                UTask.SetJob(Unicorn, Shop, CurrentTaskType, CurrentTaskName, Split.Id, lastExecutor, job);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(ex);
            }
        }

        public override void Delete(DatabaseConnector unicorn = null)
        {
            bool disposeConnection = false;
            // A connection opened here is owned by this call and disposed in finally; a connection
            // passed in by the caller is left open.
            if (unicorn == null)
            {
                unicorn = new DatabaseConnector(UnicornLogin);
                disposeConnection = true;
            }

            try
            {
                UTask.Delete(unicorn, Shop, CurrentTaskType, CurrentTaskName, Split.Id);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(ex);
            }
            finally
            {
                if (disposeConnection)
                    unicorn.Dispose();
            }
        }

        public override void OnCreate()
        {
            if (Unicorn != null && Wawi != null)
            {
                _ = Wawi.ToString().Length;
            }
        }

        public override void OnDestroy()
        {
            Unicorn?.Dispose();
            Wawi?.Dispose();
        }

        public bool Equals(TaskArtikel other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Shop and Split are compared with static Equals, so two null values count as equal.
            return base.Equals(other) && Equals(Shop, other.Shop) && Equals(Split, other.Split);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The runtime types must match exactly, so instances of two different subclasses are
            // never equal, even with the same Shop and Split.
            if (obj.GetType() != GetType())
                return false;

            return Equals((TaskArtikel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Overflow wraps inside unchecked, and a null member adds 0. With a base hash of 1
                // and a Shop hash of 2, the result is (1*397)^2 = 399; a null Split then gives
                // 399*397 = 158403.
                hashCode = (hashCode * 397) ^ (Shop != null ? Shop.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Split != null ? Split.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(TaskArtikel left, TaskArtikel right)
        {
            // Static Equals returns true when both are null and false when only one is; otherwise
            // it calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(TaskArtikel left, TaskArtikel right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            // The name always comes from TaskArtikel itself, not the subclass, so Modulo 4 and Id
            // 1 give "TaskArtikel (id % 4 = 1)".
            return String.Format("{0} (id % {1} = {2})", CurrentTaskType.Name, Split.Modulo, Split.Id);
        }
    }
}
