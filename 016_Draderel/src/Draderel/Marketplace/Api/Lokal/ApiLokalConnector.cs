using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Utils;

namespace Draderel.Marketplace.Api.Lokal
{
    public class ApiLokalConnector : BatchMarketplaceConnector
    {
        IPlugin _plugin;

        // Set once the database copy has been written during the current load, so it is written
        // at most once per OnCreate.
        bool _binaryStored;

        /// <summary>
        /// The connector starts with no features. They are added in OnCreate once the plugin is
        /// loaded.
        /// </summary>
        public ApiLokalConnector(Common.Database.Unicorn.UShop shop) : base(shop, "ApiLocal", new Features[] { })
        {
        }


        /// <summary>
        /// Gets a list of orders
        /// </summary>
        public override List<Common.Interface.Bestellung> Bestellungen
        {
            get
            {
                // This is the look-back window in days, counted back from midnight today. For
                // example, a value of 7 on the 10th fetches orders from the 3rd onward.
                int days = (int)ShopSettings.BestellungZeitraum;

                var result = new List<Common.Interface.Bestellung>();

                // The "Neu" setting fetches only new orders. Any other setting fetches open
                // orders.
                foreach (var order in _plugin.GetBestellungen(
                    ShopSettings.BestellungArt == Common.Settings.ShopSettings.BestellungArtEnum.Pending ? Bestellstate.Open : Bestellstate.Editable, DateTime.Today.AddDays(-days)))
                {
                    order.Shop = Shop.Convert();

                    foreach (var artikel in order.Artikel)
                    {
                        // Links the ordered item to the local product through its shop ID before
                        // its variants are checked.
                        UArtikel.UpdateFromShopId(Unicorn, Shop, artikel);
                        var goodVako = new List<VakoArtikel>();
                        foreach (var vako in artikel.VakoArtikel)
                        {
                            // Variants for which UpdateFromEigenschaften returns false are dropped
                            // from the order. An item can therefore end up with an empty variant
                            // list while still being kept in the order.
                            if (UVariant.UpdateFromEigenschaften(Unicorn, Shop, vako))
                            {
                                goodVako.Add(vako);
                            }
                        }

                        artikel.VakoArtikel = goodVako;
                    }

                    result.Add(order);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the ShippingInformation Types (used for mapping)
        /// </summary>
        /// <returns></returns>
        public override List<string> VersandKlassen
        {
            get
            {
                return _plugin.GetVersandklassen();
            }
        }

        /// <summary>
        /// Loads the plugin and registers its supported features
        /// </summary>
        public override void OnCreate()
        {
            // The base setup runs first. The feature list starts empty in the constructor and is
            // filled from the plugin below, so features are known only after loading succeeds.
            base.OnCreate();
            var pathPlugin = Path.Combine(UnicornEnvironment.EnvironmentPath, "Plugins");

            Log.Info("Look for plugins in " + pathPlugin);

            // check if plugin path exists
            if (!Directory.Exists(pathPlugin))
            {
                // The folder is created when it is missing, so that the directory scan in
                // LoadPlugin does not throw. The database fallback can then still write the
                // assembly into it.
                Directory.CreateDirectory(pathPlugin);
            }

            _binaryStored = false;
            LoadPlugin(pathPlugin);

            // The features come only from the plugin. The list passed to the constructor is empty.
            foreach (var supportedFeature in _plugin.SupportedFeatures)
            {
                AddFeature(supportedFeature);
            }
        }

        /// <summary>
        /// Writes the assembly to disk. FileMode.Create overwrites an existing file. Any error,
        /// including a locked file, is only logged, so the caller goes on to reload whatever is on
        /// disk.
        /// </summary>
        private void StoreBinary(string path, byte[] binaryBytes)
        {
            try
            {
                var directorypath = Path.GetDirectoryName(path);
                // GetDirectoryName returns null for a root path. This throw is caught below and
                // ends up as a logged warning.
                if (directorypath == null)
                {
                    throw new ArgumentNullException("directorypath");
                }

                if (!Directory.Exists(directorypath))
                {
                    Directory.CreateDirectory(directorypath);
                }

                // If Write throws, the stream is not closed before the catch block runs.
                var stream = new FileStream(path, FileMode.Create,
                       FileAccess.ReadWrite);
                stream.Write(binaryBytes, 0, binaryBytes.Length);
                stream.Close();

                Log.Info("Stored plugin assembly from database to local filesystem");
            }
            catch (Exception e)
            {
                Log.Warning("Could not store plugin assembly from database to local filesystem: ", e.Message);
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Finds the plugin whose name matches the configured one and loads it through MEF. When
        /// the version on disk differs from the database copy, or no matching plugin is found, it
        /// writes the database copy to disk and calls itself again. It passes the access settings
        /// to the plugin, merges the plugin's flags into the shop settings, saves them, and then
        /// checks the licence. Throws PluginNotFoundException or LicenceException if this fails.
        /// </summary>
        private void LoadPlugin(string pathPlugin)
        {

            // This is reset on every call, including the recursive reloads, so a plugin from an
            // earlier pass is never reused.
            _plugin = null;

            // *.dll
            Plugin pluginContainer = new Plugin();

            // Create an aggregate catalog that combines multiple catalogs.
            var catalog = new AggregateCatalog();

            // folders on every level of pluginpath
            DirectoryInfo directory = new DirectoryInfo(pathPlugin);
            // The search covers the plugin folder itself, its direct subfolders and their
            // subfolders, which is three levels in total. Assemblies placed any deeper are not
            // found.
            DirectoryInfo[] pathPluginContent = directory.GetDirectories();
            var folderlist = new List<DirectoryInfo>() { directory };
            folderlist.AddRange(pathPluginContent);

            foreach (var folder in folderlist)
            {
                // Each folder gets its own catalog. A DirectoryCatalog does not search subfolders,
                // so every level has to be added explicitly.
                catalog.Catalogs.Add(new DirectoryCatalog(folder.FullName, "*.dll"));

                // search for folders below folders of pluginpath
                foreach (var subfolder in folder.GetDirectories())
                {
                    catalog.Catalogs.Add(new DirectoryCatalog(subfolder.FullName, "*.dll"));
                }
            }

            try
            {

                // Create the CompositionContainer with the parts in the catalog
                var container = new CompositionContainer(catalog);

                // Fill the imports of this object
                container.ComposeParts(pluginContainer);
            }
            catch (CompositionException compositionException)
            {
                Log.Warning(compositionException.ToString());
            }

            // A composition failure is only logged above. If that leaves Plugins null, the result
            // is this "no valid plugins" error, not a rethrow of the composition failure.
            if (pluginContainer.Plugins != null)
            {
                // search the plugin with the configured name
                foreach (var plugin in pluginContainer.Plugins)
                {

                    // The name must match exactly, including case. The loop does not stop after a
                    // match, so if several plugins have the configured name, the last one wins,
                    // and the setup below runs once for each match.
                    if (plugin.Name.Equals(ShopSettings.Access.To<ApiLokalAccess>().Pluginname))
                    {
                        _plugin = plugin;
                        Log.Info("Plugin geladen: " + _plugin.Name + ", Version " + _plugin.Version + ", Author " + _plugin.Author);

                        // lets check if we have a newer Version in our db, and we need to store it first.
                        Common.Interface.Binary binary = UBinariesShop.LoadBinary(Unicorn, Shop, "ApiLocalPluginDll");

                        // A version mismatch in either direction triggers the overwrite, not only
                        // a newer database copy. When there is no database copy, the plugin found
                        // on disk is used as is.
                        if (binary != null && !_binaryStored && !_plugin.Version.Equals(binary.Version))
                        {
                            Log.Info("Local plugin assembly version differences from db plugin binary, try to update local assembly now");
                            _binaryStored = true;
                            StoreBinary(
                                Path.Combine(pathPlugin, ShopSettings.Access.To<ApiLokalAccess>().Herausgeber, ShopSettings.Access.To<ApiLokalAccess>().Pluginname + ".dll"),
                                binary.BinaryBytes);
                            // Reloads only after the database copy has been written, so the newly
                            // written assembly is picked up. The early return keeps the rest of
                            // this pass, which was set up for the older plugin, from also running.
                            // If the written file still reports a different version than the
                            // database copy, the reloaded plugin is used as it is.
                            LoadPlugin(pathPlugin);
                            return;
                        }

                        var parameters = new Access();

                        parameters.LicenceKey = ShopSettings.Access.To<ApiLokalAccess>().LicenceKey;

                        // Each configured variable is passed to the plugin as a separate Var. Only
                        // the Value is copied, so the key that holds the type and dropdown
                        // information, as built below, is passed whole as the variable name.
                        foreach (var variable in ShopSettings.Access.To<ApiLokalAccess>().Variables)
                        {
                            var value = new Var();
                            value.Value = variable.Value;
                            parameters.Variables.Add(variable.Key, value);
                        }

                        _plugin.SetAccess(parameters);


                        ShopSettings.Access.To<ApiLokalAccess>().Herausgeber = _plugin.Author;
                        ShopSettings.Access.To<ApiLokalAccess>().Version = _plugin.Version;


                        // Plugin Flags --> save settigns
                        var pluginParameters = _plugin.GetAccessFlags();
                        foreach (var accessVariablesItem in pluginParameters.Variables)
                        {
                            // The stored key encodes the variable name and its GUI type, with
                            // separator markers, in the form "name|$uni2$TYPEFOLLOWS|type".
                            // Dropdown options are appended to the key, each followed by
                            // "|$uni2$DROPDOWNVALUE|". The settings side depends on this exact
                            // format, so changing the markers breaks how existing keys are read.
                            var key = String.Format("{0}|$uni2$TYPEFOLLOWS|{1}", accessVariablesItem.Key, accessVariablesItem.Value.Type);
                            var value = accessVariablesItem.Value.Value;
                            if (accessVariablesItem.Value.Type == GUIType.Dropdown)
                            {
                              foreach (var valueDropDownValues in accessVariablesItem.Value.DropdownValues)
                              {
                                key += valueDropDownValues + "|$uni2$DROPDOWNVALUE|";
                              }
                            }
                            // The plugin's default value is added only for keys that are not
                            // already present. This keeps values already set by the user from
                            // being overwritten. Because the options are part of the key, a change
                            // to the type or the dropdown options produces a new key next to the
                            // old one.
                            if (TextUtils.HasContent(key)
                                && !ShopSettings.Access.To<ApiLokalAccess>().Variables.ContainsKey(key))
                            {
                                ShopSettings.Access.To<ApiLokalAccess>().Variables.Add(key, value);
                            }
                        }
                        // The settings are saved before the licence check, so Herausgeber, Version
                        // and the new flag keys are kept even when the licence is rejected below.
                        Common.SettingsConnector.SaveSettings(Unicorn, "", Shop, ShopSettings);

                        // An invalid licence throws out of OnCreate, so the features are never
                        // registered and the connector cannot be used.
                        if (!_plugin.CheckLicence())
                        {
                            var exceptionLicenceMessage = "Pluginlicence not valid for Plugin " + _plugin.Name;
                            Log.Warning(exceptionLicenceMessage);
                            throw new LicenceException(Common.Exceptions.LicenceError.NotValid, exceptionLicenceMessage);
                        }
                    }
                }

                if (_plugin == null)
                {
                    // still not found any plugin
                    // lets load the plugin dll from db as last chance
                    Common.Interface.Binary binary = UBinariesShop.LoadBinary(Unicorn, Shop, "ApiLocalPluginDll");

                    // Tries the database copy only when it has content. An empty or missing copy
                    // ends in PluginNotFoundException instead of writing an empty file. After the
                    // reload, the recursive call either sets the plugin or throws, because the
                    // database copy is written at most once per load.
                    if (!_binaryStored && binary != null && binary.BinaryBytes != null && binary.BinaryBytes.Length > 0)
                    {
                        _binaryStored = true;
                        StoreBinary(
                            Path.Combine(pathPlugin, ShopSettings.Access.To<ApiLokalAccess>().Herausgeber, ShopSettings.Access.To<ApiLokalAccess>().Pluginname + ".dll"),
                            binary.BinaryBytes);

                        LoadPlugin(pathPlugin);
                    }
                    else
                    {
                        var exceptionPluginMessage = String.Format("Plugin nicht gefunden: {0}", ShopSettings.Access.To<ApiLokalAccess>().Pluginname);
                        Log.Warning(exceptionPluginMessage);
                        throw new PluginNotFoundException(exceptionPluginMessage);
                    }
                }
            }
            else
            {
                var exceptionPluginMessage = "Es wurden keine gültigen Plugins gefunden.";
                Log.Warning(exceptionPluginMessage);
                throw new PluginNotFoundException(exceptionPluginMessage);
            }
        }

        /// <summary>
        /// Check if we have all required fields in base
        /// </summary>
        /// <returns></returns>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        /// <summary>
        /// Check if we have all required fields in artikel
        /// </summary>
        /// <returns></returns>
        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        /// <summary>
        /// Check if we have all required fields in kategorie
        /// </summary>
        /// <returns></returns>
        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        #region Product

        /// <summary>
        /// Create Products, this needs to return the menufacture id in result
        /// </summary>
        public override void AddArtikel(List<Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            _plugin.AddArtikel(artikelList);
        }

        /// <summary>
        /// Update Products, this will be called if the product has a valid shopartikelid    
        /// </summary>
        public override void SetArtikel(List<Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            _plugin.SetArtikel(artikelList);
        }

        /// <summary>
        /// Delete Products
        /// </summary>
        public override void DeleteArtikel(List<Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            _plugin.DeleteArtikel(artikelList);
        }

        /// <summary>
        /// Create new Cross Seller
        /// </summary>
        /// <param name="artikel">The given unicorn product</param>
        /// <param name="artikelList">The queue list to work on (you need to return the id of the created product!)</param>
        public override void AddCrossselling(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            _plugin.AddCrossselling(artikel, artikelList);
        }

        /// <summary>
        /// Delete a Cross Seller
        /// </summary>
        /// <param name="artikel">The given unicorn product</param>
        /// <param name="artikelList">The queue list to work on</param>
        public override void DeleteCrossselling(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            _plugin.DeleteCrossselling(artikel, artikelList);
        }

        /// <summary>
        /// Create a Product Atribute
        /// </summary>
        /// <param name="artikel">The given unicorn product</param>
        /// <param name="attributList">The given unicorn product attribut</param>
        public override void AddArtikelAttribut(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelAttribut>> attributList)
        {
            _plugin.AddArtikelAttribut(artikel, attributList);
        }

        /// <summary>
        /// Update a Product Atribut
        /// </summary>
        /// <param name="artikel">The given unicorn product</param>
        /// <param name="attributList">The given unicorn product attribut</param>
        public override void SetArtikelAttribut(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelAttribut>> attributList)
        {
            _plugin.SetArtikelAttribut(artikel, attributList);
        }

        /// <summary>
        /// Delete a Attribut
        /// </summary>
        /// <param name="artikel">The given unicorn product</param>
        /// <param name="attributList">The given unicorn product attribut</param>
        public override void DeleteArtikelAttribut(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelAttribut>> attributList)
        {
            _plugin.DeleteArtikelAttribut(artikel, attributList);
        }

        /// <summary>
        /// Create a Product Picture
        /// </summary>
        /// <param name="artikel">The Product that owns the Picture (you can pass the same Picture object to all Variations of a Product if all Variations have the same Image)</param>
        /// <param name="artikelBildList">The list to work on</param>
        public override void AddArtikelBild(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.AddArtikelBild(artikel, artikelBildList);
        }

        /// <summary>
        /// Update Product Pictures
        /// </summary>
        /// <param name="artikel">the unicorn product to worj on</param>
        /// <param name="artikelBildList">The list to work on</param>
        public override void SetArtikelBild(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.SetArtikelBild(artikel, artikelBildList);
        }

        /// <summary>
        /// Delete Product Pictures
        /// </summary>
        /// <param name="artikel">the unicorn product to worj on</param>
        /// <param name="artikelBildList">The list to work on</param>
        public override void DeleteArtikelBild(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.DeleteArtikelBild(artikel, artikelBildList);
        }

        /// <summary>
        /// Create Variations for Product
        /// </summary>
        /// <param name="artikel">The main product which is already assigned to a shopartikelid</param>
        /// <param name="vakoArtikelList">A list of uni2 vako Artikels</param>
        public override void AddVako(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Interface.VakoArtikel>> vakoArtikelList)
        {
            _plugin.AddVako(artikel, vakoArtikelList);
        }

        /// <summary>
        /// Update Variations for product
        /// </summary>
        /// <param name="artikel">The main product to work on</param>
        /// <param name="vakoArtikelList">A list of uni2 vako Artikels</param>
        public override void SetVako(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Interface.VakoArtikel>> vakoArtikelList)
        {
            _plugin.SetVako(artikel, vakoArtikelList);
        }

        /// <summary>
        /// Delete Variations for product
        /// </summary>
        /// <param name="artikel">The main product to work on</param>
        /// <param name="vakoArtikelList">A list of uni2 vako Artikels</param>
        public override void DeleteVako(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Interface.VakoArtikel>> vakoArtikelList)
        {
            _plugin.DeleteVako(artikel, vakoArtikelList);
        }


        /// <summary>
        /// Create Picture for Variation
        /// </summary>
        /// <param name="artikel">The main product to work on</param>
        /// <param name="vakoArtikel">The Variation to work on</param>
        /// <param name="artikelBildList">A list of Pictures to work on</param>
        public override void AddVakoBild(Common.Artikel artikel, Common.Interface.VakoArtikel vakoArtikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.AddVakoBild(artikel, vakoArtikel, artikelBildList);
        }

        /// <summary>
        /// Update Pictures for Variation
        /// </summary>
        /// <param name="artikel">The main product to work on</param>
        /// <param name="vakoArtikel">The Variation to work on</param>
        /// <param name="artikelBildList">A list of Pictures to work on</param>
        public override void SetVakoBild(Common.Artikel artikel, Common.Interface.VakoArtikel vakoArtikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.SetVakoBild(artikel, vakoArtikel, artikelBildList);
        }

        /// <summary>
        /// Delete Pictures for Variation
        /// </summary>
        /// <param name="artikel">The main product to work on</param>
        /// <param name="vakoArtikel">The Variation to work on</param>
        /// <param name="artikelBildList">A list of Pictures to work on</param>
        public override void DeleteVakoBild(Common.Artikel artikel, Common.Interface.VakoArtikel vakoArtikel, List<Common.Interface.ResultTask<Common.ArtikelBild>> artikelBildList)
        {
            _plugin.DeleteVakoBild(artikel, vakoArtikel, artikelBildList);
        }
        #endregion

        #region Category

        /// <summary>
        /// Create Categories
        /// </summary>
        /// <param name="kategorieList">The given unicorn category the plugin should work on</param>
        public override void AddKategorie(List<Common.Interface.ResultTask<Common.Interface.Kategorie>> kategorieList)
        {
            _plugin.AddKategorie(kategorieList);
        }

        /// <summary>
        /// Update a Category
        /// </summary>
        /// <param name="kategorieList">The given unicorn category the plugin should work on</param>
        public override void SetKategorie(List<Common.Interface.ResultTask<Common.Interface.Kategorie>> kategorieList)
        {
            _plugin.SetKategorie(kategorieList);
        }

        /// <summary>
        /// Delete Categories
        /// </summary>
        /// <param name="kategorieList">The given unicorn category the plugin should work on</param>
        public override void DeleteKategorie(List<Common.Interface.ResultTask<Common.Interface.Kategorie>> kategorieList)
        {
            _plugin.DeleteKategorie(kategorieList);
        }

        /// <summary>
        /// Assign product to a Category
        /// </summary>
        /// <param name="artikel">The product to assign</param>
        /// <param name="kategorieList">The given unicorn category the plugin should work on</param>
        public override void AddKategorieLink(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Interface.Kategorie>> kategorieList)
        {
            _plugin.AddKategorieLink(artikel, kategorieList);
        }

        /// <summary>
        /// Unassign product from a category
        /// </summary>
        /// <param name="artikel">The product to unassign</param>
        /// <param name="kategorieList">The given unicorn category the plugin should work on</param>
        public override void DeleteKategorieLink(Common.Artikel artikel, List<Common.Interface.ResultTask<Common.Interface.Kategorie>> kategorieList)
        {
            _plugin.DeleteKategorieLink(artikel, kategorieList);
        }
        #endregion

        #region Order
        /// <summary>
        /// Sends data back to shop so the corresponding order will be changed to status : shipped!
        /// </summary>
        /// <param name="infos">A list with order infos</param>
        public override void SetVersendet(List<Common.Interface.ResultTask<Common.Interface.BestellVersandInfo, Common.Interface.VersandInfo, List<Common.Exceptions.ItemError>>> infos)
        {
            _plugin.SetVersendet(infos);
        }

        /// <summary>
        /// Sends data back to shop so the corresponding order will be changed to status : paid!
        /// </summary>
        /// <param name="infos">A list with order infos</param>
        public override void SetBezahlt(List<Common.Interface.ResultTask<Common.Interface.BestellungsInfo>> infos)
        {
            _plugin.SetBezahlt(infos);
        }

        /// <summary>
        /// Sends data back to shop so the corresponding order will be changed to status : canceled!
        /// </summary>
        /// <param name="infos">A list with cancelation infos</param>
        public override void SetStorno(List<Common.Interface.ResultTask<Common.Interface.Storno>> infos)
        {
            _plugin.SetStorno(infos);
        }

        /// <summary>
        /// Gets a list of cancellations
        /// </summary>
        /// <param name="days">Period for cancellations</param>
        /// <returns></returns>
        public override List<Common.Interface.Storno> GetStorno(int days)
        {
            return _plugin.GetStorno(days);
        }

        #endregion
    }

    /// <summary>
    /// This is the MEF import target. ImportMany collects every exported IPlugin from the catalogs,
    /// and the property stays null if composition fails.
    /// </summary>
    public class Plugin
    {
        [ImportMany]
        public IEnumerable<IPlugin> Plugins { get; set; }
    }
}
