/*
 * Triggers JTL workflow events for orders and customers by calling JTL_WorkflowAuftrag and
 * JTL_WorkflowKunde through X86Caller.Call. The constructor takes the assembly path and access
 * data from the shop settings and resolves the user id once. Auftrag and Kunde then pass these,
 * the record's WawiId and the event number on each call. Failures in the user lookup and in both
 * calls are logged as warnings and not rethrown.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Common.Interface;
using TBenutzer = Draderel.Wawi.JTL.Table.TBenutzer;

namespace Draderel.Wawi.JTL.Workflow
{
    public class JTLWorkflow
    {
        public const string AssemblyName = "JTLwawiExtern.dll";

        private readonly string assemblyPath;

        /// <summary>
        /// Stays 1 when the user lookup in the constructor throws.
        /// </summary>
        private readonly int benutzerId = 1;

        private readonly JTLAccess jtlAccess;

        /// <summary>
        /// Members are sent to the external function as their integers, so renumbering a member
        /// changes what is sent.
        /// </summary>
        public enum AuftragEvent
        {
            AuftragErstellt = 1,
            AuftragGelöscht = 2,
            AuftragGeändert = 3,
            AuftragAusgeliefert = 4,
            AuftragStorniert = 5,
            AuftragZusammengefasst = 6,
            AuftragAbgesplittet = 7,
            AuftragOhneVersandAbgeschlossen = 9,
            AuftragKomplettBezahlt = 10
        }

        public enum KundeEvent
        {
            KundeErstellt = 1,
            KundeGeändert = 2
        }

        public JTLWorkflow(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            assemblyPath = shopSettings.JTLWorkflowAssemblyPath;
            jtlAccess = shopSettings.JtlAccess;
            try
            {
                // The Unicorn user for this shop is fetched or created, and its id is converted to
                // int for the calls.
                var tBenutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop);
                benutzerId = (int) tBenutzer.Id;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        public void Auftrag(Bestellung bestellung, AuftragEvent eventId)
        {
            try
            {
                // A null order throws inside the try and is only logged, so the caller gets no
                // signal of failure.
                X86Caller.Call("Workflow", "JTL_WorkflowAuftrag",
                    assemblyPath,
                    jtlAccess.Instance,
                    jtlAccess.Database,
                    jtlAccess.User,
                    jtlAccess.Password,
                    benutzerId,
                    bestellung.WawiId,
                    (int)eventId);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public void Kunde(Kunde kunde, KundeEvent eventId)
        {
            try
            {
                // As with orders, a null customer or a failing call ends in a logged warning, not
                // an exception.
                X86Caller.Call("Workflow", "JTL_WorkflowKunde",
                    assemblyPath,
                    jtlAccess.Instance,
                    jtlAccess.Database,
                    jtlAccess.User,
                    jtlAccess.Password,
                    benutzerId,
                    kunde.WawiId,
                    (int)eventId);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }
}
