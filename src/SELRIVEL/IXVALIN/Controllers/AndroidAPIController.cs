/*
 * Holds the Android API controller's data-access instance and a reflection helper that turns
 * DataTable rows into typed model lists.
 */
using IXVALIN.DataModel;
using IXVALIN.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;

namespace IXVALIN.Controllers
{
    public class AndroidAPIController : ApiController
    {
        /// <summary>
        /// Creates one T per row and copies each cell whose column name matches a public property
        /// exactly, assigning it without conversion. DBNull cells keep the property's default, and
        /// an empty table gives an empty list.
        /// </summary>
        List<T> ConvertDataTableToModel<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();

            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    if (dt.Columns.Contains(property.Name) && row[property.Name] != DBNull.Value)
                        property.SetValue(item, row[property.Name]);
                }
                list.Add(item);
            }
            return list;
        }

        DataAccessLayer data = new DataAccessLayer();
    }
}
