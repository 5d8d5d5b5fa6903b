// Stand-in for the ERP's external workflow library (JTLwawiExtern.dll), which is part of the ERP host program
// and not here. 007's X86Wrapper loads it by path and calls these two methods to start the ERP's workflows for
// an order or a customer event. The ERP itself is not rebuilt: the stand-in only reports each call it gets.
using System;

/// <summary> The class the wrapper looks up by name in the loaded library. </summary>
public class CJTLwawiExtern
{
    /// <summary> Starts the ERP's order workflows of the event for the order. </summary>
    public void JTL_WorkflowAuftrag(string server, string database, string user, string password, int benutzer, int bestellung, int eventId)
    {
        Report("Auftrag", server, database, user, benutzer, bestellung, eventId);
    }

    /// <summary> Starts the ERP's customer workflows of the event for the customer. </summary>
    public void JTL_WorkflowKunde(string server, string database, string user, string password, int benutzer, int kunde, int eventId)
    {
        Report("Kunde", server, database, user, benutzer, kunde, eventId);
    }

    private static void Report(string kind, string server, string database, string user, int benutzer, int id, int eventId)
    {
        Console.WriteLine("ERP workflow stand-in: {0} {1}, event {2}, by user {3}, on {4}/{5} as {6}", kind, id, eventId, benutzer, server, database, user);
    }
}
