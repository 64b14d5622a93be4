/*
 * Lets users in the CommerceAdmins role view, edit and test the Avatax settings held by an
 * AvataxManager. Index shows the stored configuration, or a blank one when none exists. Update
 * copies the posted form fields onto that configuration, saves it through the manager and
 * redirects back to Index. Ping waits for the manager's service ping and renders its result.
 */
using System;
using System.Web.Mvc;
using EPiServer.AvataxConnector.ServiceModel.V2;
using EPiServer.ServiceLocation;

namespace EPiServer.AvataxConnector.UI.Controllers
{
    [Authorize(Roles = "CommerceAdmins")]
    public class AvataxConfigurationController : Controller
    {
        public static class Routes
        {
            public static readonly string Index = "Avatax-Index";
            public static readonly string Update = "Avatax-Update";
            public static readonly string Ping = "Avatax-Ping";
        }

        private readonly AvataxManager _avatax;

        /// <summary>
        /// Resolves the manager from the service locator so the controller can be built without
        /// arguments.
        /// </summary>
        public AvataxConfigurationController()
            : this(ServiceLocator.Current.GetInstance<AvataxManager>())
        { }

        public AvataxConfigurationController(AvataxManager avatax)
        {
            _avatax = avatax;
        }

        protected override bool DisableAsyncSupport => false;

        [HttpGet]
        public ActionResult Index()
        {
            var model = _avatax.GetConfiguration() ?? new Models.AvataxConfiguration();
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Update()
        {
            // Starting from the stored configuration keeps any property this form does not post.
            var config = _avatax.GetConfiguration() ?? new Models.AvataxConfiguration();

            //form properties of the config
            config.AccountNumber = FormString("accountNumber");
            config.LicenseKey = FormString("licenseKey");
            config.CompanyCode = FormString("companyCode");
            config.ServiceUrl = FormString("serviceUrl");
            // An unchecked checkbox posts nothing, so an unticked box sets its flag to false.
            config.IsProduction = FormBoolean("isProduction");
            config.EnableLogging = FormBoolean("enableLogging");
            config.DisableCommit = FormBoolean("disableCommit");
            config.DisableCalculation = FormBoolean("disableCalculation");

            config.CustomerField_CustomerCode = FormString("customerCode");
            config.CustomerField_ExemptionNumber = FormString("customerExemptionNumber");
            config.CustomerField_EntityUseCode = FormString("customerEntityUseCode");
            config.BusinessIdentificationNumber = FormString("businessIdentificationNumber");

            config.CatalogItemField_ItemCode = FormString("itemCode");
            config.DefaultItemTaxCode = FormString("defaultItemTaxCode");
            config.CatalogItemField_TaxCode = FormString("itemTaxCode");

            config.ShipmentTaxCode = FormString("shipmentTaxCode");

            config.TextCase = FormString("TextCase");

            double requestTimeout;
            // The field is in milliseconds, for example "1500" gives 1.5 seconds. A missing or
            // unparsable value keeps the previous timeout.
            if (double.TryParse(Request.Form["requestTimeout"] ?? string.Empty, out requestTimeout)) {
                config.RequestTimeout = TimeSpan.FromMilliseconds(requestTimeout);
            }

            _avatax.SetConfiguration(config);
            return RedirectToAction("Index");
        }

        [HttpGet]
        public ActionResult Ping()
        {
            // Reading Result blocks the request until the ping task completes.
            var model = _avatax.PingAvataxService().Result;
            return View(model);
        }

        /// <summary>
        /// Blank or whitespace-only input becomes null, so clearing a field stores null. Other
        /// input is trimmed, for example "  ABC " becomes "ABC".
        /// </summary>
        private string FormString(string name)
        {
            var value = Request.Form[name];

            if (string.IsNullOrWhiteSpace(value))
                value = null;
            else
                value = value.Trim();

            return value;
        }

        /// <summary>
        /// Any non-empty posted value counts as true, even the text "false".
        /// </summary>
        private bool FormBoolean(string name) => !string.IsNullOrEmpty(Request.Form[name]);
    }
}
