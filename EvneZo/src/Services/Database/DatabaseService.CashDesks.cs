/*
 * Reads and writes working cash desks, zip codes and synced reference tables through Dapper, and
 * each method opens and disposes its own connection from InitConnection. A user's open cash desk
 * is the row whose EndDate is NULL. Its balance is the opening balance plus that user's sales
 * since StartDate plus the signed cash movements. The device, license and currency sync methods
 * match incoming rows against stored rows by key, insert the new ones and update the rest. Brokers
 * are instead replaced as a whole, and InitDbDevices writes device local ids to local settings
 * before it touches the Device table.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Dapper;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using EvneZo.Models;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using EvneZo.Interfaces;


namespace EvneZo.Services.Database
{
	public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
	{
		#region WORKING CASH DESK
		/// <summary>
		/// Returns one page of the user's desks with their movements. The row count is read first,
		/// and when it is zero no page query runs and Data is not assigned. LIMIT takes offset then
		/// count, so skip 20 and take 10 returns rows 21 to 30.
		/// </summary>
		public Task<PaggedData<WorkingCashDesk>> GetWorkingCashDeskListRangeAsync(int skip, int take, string userId, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE)
		{
			return Task.Run<PaggedData<WorkingCashDesk>>(() =>
			{
				using (DbConnection connection = this.InitConnection(false, false))
				{
					DynamicParameters param = new DynamicParameters();
					param.Add("@UserId", userId);
					param.Add("@skip", skip);
					param.Add("@take", take);

					PaggedData<WorkingCashDesk> data = new PaggedData<WorkingCashDesk>()
					{
						NumberOfRows = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM WorkingCashDesk WHERE UserId=@UserId;", param)
					};

					if (data.NumberOfRows > 0)
					{
						string query = "SELECT * FROM WorkingCashDesk WHERE UserId=@UserId ";
						// A column name can't be bound as a parameter, so it is written into the
						// SQL only when it holds letters, digits or underscores. Anything else
						// falls back to StartDate DESC. The enum member's name becomes the
						// direction keyword.
						if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn) && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
						{
							query += $"ORDER BY `{sortColumn}` {sortDirection} ";
						}
						else
						{
							query += "ORDER BY StartDate DESC ";
						}

						// The query ends without a semicolon because it is embedded as a subquery
						// below.
						query += "LIMIT @skip,@take ";

						IEnumerable<WorkingCashDesk> desks = connection.Query<WorkingCashDesk>(query, param);
						if (desks != null && desks.Any())
						{
							// Reusing the paged query as a join source loads movements only for
							// desks on this page, with the same parameters. A desk is identified
							// by the pair Id and DeviceId.
							IEnumerable<WorkingCashDeskMovements> movements = connection.Query<WorkingCashDeskMovements>($"SELECT wm.* FROM WorkingCashDeskMovements wm INNER JOIN ({query}) w ON w.Id=wm.WorkingCashDeskId AND w.DeviceId=wm.WorkingCashDeskDeviceId;", param);
							// With no movements, each desk keeps whatever Movements value the
							// model gives it by default.
							if (movements != null && movements.Any())
							{
								foreach (WorkingCashDesk workingCashDesk in desks)
								{
									// Each desk gets the movements whose Id and DeviceId pair
									// matches its own.
									workingCashDesk.Movements = movements.Where(c => c.WorkingCashDeskId == workingCashDesk.Id && c.WorkingCashDeskDeviceId == workingCashDesk.DeviceId).ToArray();
								}
							}

							data.Data = desks.ToArray();
						}
					}
					return data;
				}
			});
		}
		/// <summary>
		/// Counts the user's desks with no EndDate, so a result above 1 means several are open at
		/// once.
		/// </summary>
		public int GetWorkingCashDeskOpen(string userId)
		{
			using (DbConnection connection = this.InitConnection(false, false))
			{
				return connection.ExecuteScalar<int>("SELECT COUNT(1) FROM WorkingCashDesk WHERE EndDate IS NULL AND UserId=@userId;", new { userId });
			}
		}
		/// <summary>
		/// Returns null when no desk is open. There is no ORDER BY, so if several are open the row
		/// returned is not defined.
		/// </summary>
		public WorkingCashDesk GetWorkingCashDeskOpened(string userId)
		{
			using (DbConnection connection = this.InitConnection(false, false))
			{
				return connection.QueryFirstOrDefault<WorkingCashDesk>("SELECT * FROM WorkingCashDesk WHERE EndDate IS NULL AND UserId=@userId;", new { userId });
			}
		}
		/// <summary>
		/// The lookup of the open desk and its movements runs on a worker thread. The sum is then
		/// computed in memory.
		/// </summary>
		public async Task<decimal> GetWorkingCashDeskOpenBalanceAsync(string userId)
		{
			WorkingCashDesk workingCashDesk = await Task.Run<WorkingCashDesk>(() =>
			{
				using (DbConnection connection = this.InitConnection(false, false))
				{
					WorkingCashDesk workingCashDesk2 = connection.QueryFirstOrDefault<WorkingCashDesk>("SELECT * FROM WorkingCashDesk WHERE EndDate IS NULL AND UserId=@userId;", new { userId });
					if (workingCashDesk2 != null)
					{
						workingCashDesk2.Movements = connection.Query<WorkingCashDeskMovements>("SELECT * FROM WorkingCashDeskMovements WHERE WorkingCashDeskId=@id AND WorkingCashDeskDeviceId=@deviceId;", new { id = workingCashDesk2.Id, deviceId = workingCashDesk2.DeviceId }).ToArray<WorkingCashDeskMovements>();
					}
					return workingCashDesk2;
				}
			});
			// Stays 0 when the user has no open desk.
			decimal balance = 0;
			if (workingCashDesk != null)
			{
				balance = workingCashDesk.OpeningBalance;
				// Opens a second connection to sum the sales recorded since the desk's StartDate.
				balance += this.GetWorkingCashDeskSellingTotal(workingCashDesk);
				// Movements was filled from ToArray above, so it is non-null here even when the
				// desk has no movements.
				WorkingCashDeskMovements[] movements = workingCashDesk.Movements.ToArray();
				for (int i = 0; i < movements.Length; i++)
				{
					WorkingCashDeskMovements movement = movements[i];
					// An In movement adds the cash amount and an Out movement (0) subtracts it. Example:
					// initial 100, sales 50, In of 30 and Out of 20 give 160.
					balance += movement.Quantity * (movement.MovementType == WorkingCashDeskMovenentType.In ? 1 : -1);
				}
			}
			return balance;
		}
		/// <summary>
		/// Sums the user's documents with TypeId up to 3 and Status 1, dated from the desk's
		/// StartDate to the current time. Each document counts TotalToPay, else Total, else 0.
		/// </summary>
		public decimal GetWorkingCashDeskSellingTotal(WorkingCashDesk workingCaskDesk)
		{
			using (DbConnection connection = this.InitConnection(false, false))
			{
				return connection.ExecuteScalar<decimal>(@"SELECT SUM(COALESCE(dh.TotalToPay, dh.Total, 0)) AS 'Total' 
FROM DocumentHeader dh 
WHERE dh.IssuerUserId = @UserId AND dh.TypeId <= 3 AND dh.Status = 1 AND dh.DocumentDate BETWEEN @StartDate AND @now ;", new { UserId = workingCaskDesk.UserId, StartDate = workingCaskDesk.StartDate, now = DateTime.Now });
			}
		}
		/// <summary>
		/// Dapper's Query buffers by default, so the rows are read before the connection is
		/// disposed.
		/// </summary>
		public IEnumerable<WorkingCashDeskMovements> GetWorkingCashDeskMovements(int workingCaskDeskId, int workingCashDeskDeviceId)
		{
			using (DbConnection connection = this.InitConnection(false, false))
			{
				return connection.Query<WorkingCashDeskMovements>("SELECT * FROM WorkingCashDeskMovements WHERE WorkingCashDeskId=@workingCaskDeskId AND WorkingCashDeskDeviceId=@workingCashDeskDeviceId;", new { workingCaskDeskId, workingCashDeskDeviceId });
			}
		}
		#endregion

		#region ZIP CODE
		/// <summary>
		/// Expects exactly 8 characters: the first four are the code, the fifth is skipped and the
		/// last three are the extension. For example "1234-567" searches code "1234" with extension
		/// "567". Null, empty or other lengths give an empty array without touching the database.
		/// </summary>
		public Task<IEnumerable<ZipCode>> GetZipCodesAsync(string zipCode)
		{
			return Task.Run<IEnumerable<ZipCode>>(() =>
			{
				string postalCode = zipCode;
				if (string.IsNullOrEmpty(postalCode) || postalCode.Length != 8)
				{
					return Array.Empty<ZipCode>();
				}
				using (DbConnection connection = this.InitConnection(false, false))
				{
					string code = postalCode.Substring(0, 4), extension = postalCode.Substring(5);
					return connection.Query<ZipCode>("SELECT * FROM ZipCode WHERE Code=@code AND ZipCodeExtension=@extension;", new { code, extension });
				}
			});
		}
		/// <summary>
		/// True when the ZipCode table holds at least one row.
		/// </summary>
		public bool ZipCodes()
		{
			bool result;
			using (DbConnection connection = this.InitConnection(false, false))
			{
				result = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM ZipCode;", null) > 0;
			}
			return result;
		}
		public ZipCode GetZipCode(int zipCodeId)
		{
			// Ids of zero or below return null without a query.
			if (zipCodeId <= 0)
			{
				return null;
			}
			ZipCode result;
			using (DbConnection connection = this.InitConnection(false, false))
			{
				result = connection.QueryFirstOrDefault<ZipCode>("SELECT * FROM ZipCode WHERE Id=@zipCodeId;", new { zipCodeId });
			}
			return result;
		}
		#endregion
		public Task<string> InitDatabaseTrainingModeAsync(string username)
		{
			return InitDemoDb(username);
		}
		public bool InitDbDevices(IEnumerable<ApiDevice> devices)
		{
			if (devices != null)
			{
				// Local settings map each device Id to its local id text. An existing entry is
				// overwritten and a missing one is added.
				LocalSettings settings = this.GetLocalSettings();
				foreach (ApiDevice i in devices)
				{
					// Devices with no local id are left out of the settings but are still synced
					// to the Device table below.
					if (i.DeviceLocalId != null)
					{
						if (!settings.Devices.ContainsKey(i.Id))
						{
							settings.Devices.Add(i.Id, i.DeviceLocalId.Value.ToString("N"));
						}
						else
						{
							settings.Devices[i.Id] = i.DeviceLocalId.Value.ToString("N");
						}
					}
				}
				// Settings are saved before the database writes, so they stay updated even if
				// those writes fail.
				this.SaveLocalSettings(settings);
				using (DbConnection connection = this.InitConnection(false, false))
				{
					IEnumerable<Device> localDevices = connection.Query<Device>("SELECT * FROM Device;");
					List<ApiDevice> toInsert = new List<ApiDevice>();
					List<ApiDevice> toUpdate = new List<ApiDevice>();
					foreach (ApiDevice j in devices)
					{
						// A device counts as known when a stored row has the same Id.
						if (localDevices.Any((Device d) => d.Id == j.Id))
						{
							toUpdate.Add(j);
						}
						else
						{
							toInsert.Add(j);
						}
					}
					if (toInsert.Any<ApiDevice>())
					{
						// Given a list, Dapper runs the statement once for each element, binding
						// that element's properties.
						connection.Execute("INSERT INTO Device (Id,Name,TablesApp) VALUES (@Id,@Name,@TablesApp);", toInsert);
					}
					if (toUpdate.Any<ApiDevice>())
					{
						connection.Execute("UPDATE Device SET Name=@Name,TablesApp=@TablesApp WHERE Id=@Id;", toUpdate);
					}
				}
			}
			// Returns true in every case, including when devices is null.
			return true;
		}
		/// <summary>
		/// Licenses are matched by Id. Updates leave DeviceId and ModuleId as stored. Null or empty
		/// input does nothing.
		/// </summary>
		public async Task InitDbModulesLicensesAsync(IEnumerable<LicenseModule> licenses)
		{
			if (licenses == null || !licenses.Any<LicenseModule>())
			{
				return;
			}
			using (DbConnection connection = this.InitConnection(false, false))
			{
				IEnumerable<LicenseModule> localLicenses = await connection.QueryAsync<LicenseModule>("SELECT * FROM LicenseModule;", null).ConfigureAwait(false);
				List<LicenseModule> toInsert = new List<LicenseModule>();
				List<LicenseModule> toUpdate = new List<LicenseModule>();
				foreach (LicenseModule license in licenses)
				{
					if (!localLicenses.Any((LicenseModule l) => l.Id == license.Id))
					{
						toInsert.Add(license);
					}
					else
					{
						toUpdate.Add(license);
					}
				}
				if (toInsert.Count > 0)
				{
					await connection.ExecuteAsync("INSERT INTO LicenseModule (Id,OrganizationTaxID,DeviceId,ModuleId,Start,End,JsonProperties,HashSerialized,HashCheck) \r\nVALUES (@Id,@OrganizationTaxID,@DeviceId,@ModuleId,@Start,@End,@JsonProperties,@HashSerialized,@HashCheck);", toInsert).ConfigureAwait(false);
				}
				if (toUpdate.Count > 0)
				{
					await connection.ExecuteAsync("UPDATE LicenseModule SET \r\nOrganizationTaxID=@OrganizationTaxID,Start=@Start,End=@End,JsonProperties=@JsonProperties,HashSerialized=@HashSerialized,HashCheck=@HashCheck \r\nWHERE Id=@Id;", toUpdate).ConfigureAwait(false);
				}
			}
		}
		public async Task InitDbCurrenciesAsync(IEnumerable<Currency> currencies)
		{
			if (currencies == null || !currencies.Any<Currency>())
			{
				return;
			}
			using (DbConnection connection = this.InitConnection(false, false))
			{
				IEnumerable<Currency> localCurrencies = await connection.QueryAsync<Currency>("SELECT * FROM Global_Currency;", null).ConfigureAwait(false);
				List<Currency> toInsert = new List<Currency>();
				List<Currency> toUpdate = new List<Currency>();
				foreach (Currency currency in currencies)
				{
					// Currencies are matched by Code, ignoring case. The UPDATE then selects the
					// row by Code in SQL.
					if (!localCurrencies.Any((Currency l) => string.Equals(l.Code, currency.Code, StringComparison.OrdinalIgnoreCase)))
					{
						toInsert.Add(currency);
					}
					else
					{
						toUpdate.Add(currency);
					}
				}
				if (toInsert.Count > 0)
				{
					await connection.ExecuteAsync("INSERT INTO Global_Currency (Code,Description,DecimalPlaces,ExchangeRate,IsActive,LastUpdate) \r\nVALUES (@Code,@Description,@DecimalPlaces,@ExchangeRate,@IsActive,@LastUpdate);", toInsert).ConfigureAwait(false);
				}
				if (toUpdate.Count > 0)
				{
					await connection.ExecuteAsync("UPDATE Global_Currency SET \r\nDescription=@Description,DecimalPlaces=@DecimalPlaces,ExchangeRate=@ExchangeRate,IsActive=@IsActive,LastUpdate=@LastUpdate \r\nWHERE Code=@Code;", toUpdate).ConfigureAwait(false);
				}
			}
		}
		public void InitDbEletronicBillingBrokers(IEnumerable<EletronicBillingBrokers> brokers)
		{
			// Null or empty input leaves the table untouched. Otherwise every existing row is
			// deleted and the given brokers are inserted, so the table ends up holding exactly
			// this list.
			if (brokers != null && brokers.Any<EletronicBillingBrokers>())
			{
				using (DbConnection connection = this.InitConnection(false, false))
				{
					connection.Execute("DELETE FROM EletronicBillingBrokers;", null);
					connection.Execute("INSERT INTO EletronicBillingBrokers (Name,Config) VALUES (@Name,@Config);", brokers);
				}
			}
		}
		/// <summary>
		/// Returns every stored broker row.
		/// </summary>
		public IEnumerable<EletronicBillingBrokers> GetEletronicBillingBrokers()
		{
			IEnumerable<EletronicBillingBrokers> result;
			using (DbConnection connection = this.InitConnection(false, false))
			{
				result = connection.Query<EletronicBillingBrokers>("SELECT * FROM EletronicBillingBrokers;", null);
			}
			return result;
		}
	}
}
