/*
 * Vehicle queries for a paged, searchable list. GetVehiclesCount and GetVehiclesRange build the
 * same filter, so the count matches the rows the pages draw from. GetVehicle looks up a single
 * vehicle by registration.
 */
using Dapper;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain
    {
        /// <summary>
        /// An empty search skips the text filter, and a customerId of 0 or less counts vehicles of
        /// all customers.
        /// </summary>
        public int GetVehiclesCount(string search, int customerId, int customerDeviceId)
        {
            using var connection = InitConnection();

            var sql = "SELECT COUNT(1) FROM Vehicle WHERE 1=1 ";

            if (!string.IsNullOrEmpty(search))
            {
                sql += "AND (Registration LIKE @filter OR Code LIKE @filter OR VIN LIKE @filter OR Brand LIKE @filter OR Model LIKE @filter OR Fuel LIKE @filter OR Color LIKE @filter OR Description LIKE @filter) ";
            }

            if (customerId > 0)
            {
                sql += "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";
            }

            // filter is always passed; a null search gives "%%", but it is only used when the LIKE
            // clause was added.
            return connection.ExecuteScalar<int>(sql, new { filter = "%" + search + "%", customerId, customerDeviceId });
        }

        public IList<Vehicle> GetVehiclesRange(int skip, int take, string search, int customerId, int customerDeviceId, string sortColumn, SortDirection sortDirection)
        {
            using var connection = InitConnection();

            var sql = "SELECT * FROM Vehicle WHERE 1=1 ";

            if (!string.IsNullOrEmpty(search))
            {
                sql += "AND (Registration LIKE @filter OR Code LIKE @filter OR VIN LIKE @filter OR Brand LIKE @filter OR Model LIKE @filter OR Fuel LIKE @filter OR Color LIKE @filter OR Description LIKE @filter) ";
            }

            if (customerId > 0)
            {
                sql += "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";
            }

            if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn))
            {
                // The column name is back-quoted with inner backticks doubled, and the enum's name
                // becomes the direction. For example, Brand with ASC gives ORDER BY `Brand` ASC.
                sql += $"ORDER BY `{sortColumn.Replace("`", "``")}` {sortDirection} ";
            }
            else
            {
                // Used when no column is given or the direction is NONE.
                sql += "ORDER BY Code,Registration ";
            }

            sql += "LIMIT @skip,@take;";

            return connection.Query<Vehicle>(sql, new { filter = "%" + search + "%", customerId, customerDeviceId, skip, take }).ToList();
        }

        public Vehicle GetVehicle(string registration)
        {
            using var connection = InitConnection();

            // Returns the first vehicle with that registration, or null if none exists.
            return connection.QueryFirstOrDefault<Vehicle>("SELECT * FROM Vehicle WHERE Registration=@registration;", new { registration });
        }
    }
}
