/*
 * Holds application-wide session state as settable properties: the current user and organisation,
 * device and printer settings, licence data, logos, document types and flags such as training
 * mode. Most members are plain auto-properties that other code fills and reads. The only logic is
 * the permission check, which reads the denied-module list.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services
{
	public sealed class CacheService : ICacheService
	{
		public bool IsUserAdmin { get; set; }

		public bool UseSimpleLogin { get; set; }

		public bool IntrainingMode { get; set; }

		public bool UseReceiptVatReport { get; set; }

		public bool? OpenCashDrawerOnDocumentSave { get; set; }

		public bool LogATWebservice { get; set; }

		public string ReportMargins { get; set; }

		public Organization Organization { get; set; }

		public User CurrentUser { get; set; }

		public LocalDevice LocalDevice { get; set; }

		public CustomerDisplay CustomerDisplay { get; set; }

		public PrintConfiguration PrintConfiguration { get; set; }

		public RollPrinter RollPrinter { get; set; }

		public Scale Scale { get; set; }

		public License License { get; set; }

		public LicenseStatus LicenseStatus { get; set; }

		public BillingNumber[] BillingNumbersPOS { get; set; }

		public UserDeniedModule[] UserDeniedModules { get; set; }

		public Partner Partner { get; set; }

		/// <summary>
		/// Created once per instance; passing false to UTF8Encoding means its preamble is empty, so
		/// no byte order mark is emitted where the preamble is used.
		/// </summary>
		public Encoding Utf8Encoding { get; } = new UTF8Encoding(false);

		public int[][] PosLogo { get; set; }

		public byte[] PosRollLogo { get; set; }

		public System.Collections.Generic.IEnumerable<BillingDocumentType> DocumentTypes { get; set; }

		public ReportPaperPrinterFormat ReportPaperPrinterFormat { get; set; }

		public ReportThermalPrinterFormat ReportThermalPrinterFormat { get; set; }

		public Process LocalServiceProcess { get; set; }

		/// <summary>
		/// Access is granted unless the module appears in the denied list, so a null or empty list
		/// grants every module.
		/// </summary>
		public bool HavePermission(AppModule module)
		{
			if (UserDeniedModules == null || !UserDeniedModules.Any())
			{
				return true;
			}

			return !UserDeniedModules.Any(u => u.DeniedModule == module);
		}
	}
}
