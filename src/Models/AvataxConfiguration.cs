/*
 * Holds the connector's settings as public fields with no defaults or checks; AvataxManager reads
 * AccountNumber, LicenseKey and ServiceUrl from it for the ping.
 */
using System;

namespace EPiServer.AvataxConnector.Models
{
    public class AvataxConfiguration
    {
        public string AccountNumber, LicenseKey, CompanyCode, ServiceUrl, TextCase, ShipmentTaxCode,
            CustomerField_CustomerCode, CustomerField_ExemptionNumber, CustomerField_EntityUseCode, BusinessIdentificationNumber,
            CatalogItemField_ItemCode, DefaultItemTaxCode, CatalogItemField_TaxCode;
        public bool IsProduction, EnableLogging, DisableCommit, DisableCalculation;
        public TimeSpan RequestTimeout;
    }
}
