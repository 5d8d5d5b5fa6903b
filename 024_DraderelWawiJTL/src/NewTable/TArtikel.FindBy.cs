/*
 * Static lookups that fetch VStandardArtikel rows from the wawi connection by article number, MPN,
 * name or manufacturer and turn them into Artikel objects through ToArtikel(addParent). When a
 * non-empty candidates list is passed, results are narrowed to articles whose id matches a
 * candidate's WawiId; a null or empty list means no filtering. Failures are logged as warnings
 * instead of being thrown, so callers get back whatever was collected, which may be an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
	// ReSharper disable once InconsistentNaming
	[Serializable]
	public partial class TArtikel : WawiTable
	{
		#region static

	    public static List<Artikel> GetArtikelByArtNr(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string artNr, bool addParent = true, List<Artikel> candidates = null)
	    {
	        var ret = new List<Artikel>();
            // A null or empty candidates list turns filtering off, so passing an empty list
            // returns every match rather than none.
            var withCandidates = candidates != null && candidates.Count > 0;
	        try
	        {
	            var artPos = VStandardArtikel.GetFromArtNr(wawi, artNr);
	            if (withCandidates)
	            {
	                // Candidate WawiIds are compared with each row's Artikel key before
	                // conversion, so rows that do not match never reach ToArtikel.
	                var check = candidates.Select(x => x.WawiId).Distinct().ToList();
	                // An exception thrown while converting any one row ends the whole lookup and
	                // is handled by the catch below.
	                ret.AddRange(artPos.Where(x => check.Contains(x.Artikel)).Select(x => x.ToArtikel(addParent)));
	            }
	            else
	            {
	                ret.AddRange(artPos.Select(x => x.ToArtikel(addParent)));
	            }
	        }
	        catch (Exception e)
	        {
	            Log.Warning(e);
	        }
	        return ret;
	    }

	    public static List<Artikel> GetArtikelByHAN(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string han, bool addParent = true, List<Artikel> candidates = null)
	    {
	        var ret = new List<Artikel>();
            var withCandidates = candidates != null && candidates.Count > 0;
	        try
	        {
	            var artPos = VStandardArtikel.GetFromMpn(wawi, han);
	            if (withCandidates)
	            {
	                var check = candidates.Select(x => x.WawiId).Distinct().ToList();
	                ret.AddRange(artPos.Where(x => check.Contains(x.Artikel)).Select(x => x.ToArtikel(addParent)));
	            }
	            else
	            {
	                ret.AddRange(artPos.Select(x => x.ToArtikel(addParent)));
	            }
	        }
	        catch (Exception e)
	        {
	            Log.Warning(e);
	        }
	        return ret;
	    }

	    public static List<Artikel> GetArtikelByName(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string name, List<Artikel> candidates = null, bool explicitName = false, bool addParent = true, bool retry = true)
        { 
            var ret = new List<Artikel>();
            var withCandidates = candidates != null && candidates.Count > 0;
            try
            {
                // explicitName selects an exact name match; otherwise the fuzzy name query is
                // used.
                var artPos = explicitName ? VStandardArtikel.GetFromName(wawi, name) : VStandardArtikel.GetFromNameFuzzy(wawi, name);
                if (withCandidates)
                {
                    var check = candidates.Select(x => x.WawiId).Distinct().ToList();
                    ret.AddRange(artPos.Where(x => check.Contains(x.Artikel)).Select(x => x.ToArtikel(addParent)));
                }
                else
                {
                    ret.AddRange(artPos.Select(x => x.ToArtikel(addParent)));
                }
            }
            catch (AccessException e)
            {
                // An AccessException gets exactly one more attempt. The recursive call passes
                // retry as false, so a second AccessException is logged and that call's own list
                // is returned instead of recursing again.
                if (retry)
                    return GetArtikelByName(wawi, unicorn, uShop, name, candidates, explicitName, addParent, false);
                Log.Warning(e);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return ret;
	    }
        
	    public static List<Artikel> GetArtikelByHersteller(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop,
            string hersteller, bool addParent = true, List<Artikel> candidates = null)
	    {
            var ret = new List<Artikel>();
	        try
	        {
	            var artPos = VStandardArtikel.GetFromHersteller(wawi, hersteller);
                // Returns early on a null or empty result, so the loop below never sees null.
                if (artPos == null || artPos.Count == 0)
                    return ret;
                foreach (var vStandardArtikel in artPos)
                {
                    // Each row is converted in its own try, so a failing conversion is logged and
                    // skipped while the remaining rows are still returned.
                    try
                    {
                        var art = vStandardArtikel.ToArtikel(addParent);
                        if (candidates == null || candidates.Count == 0)
                            ret.Add(art);
                        else
                        {
                            // Here filtering happens after conversion, by comparing the converted
                            // article's WawiId, and it scans the candidates list once for each
                            // row.
                            if (candidates.Any(candidate => candidate.WawiId == art.WawiId))
                                ret.Add(art);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
	        }
	        catch (Exception e)
	        {
	            Log.Warning(e);
	        }
	        return ret;
	    }
        #endregion static
    }
}
