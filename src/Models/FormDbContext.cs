using System.Collections;
using System.Data.Entity;
using System.Reflection;
using Microsoft.AspNet.Identity.EntityFramework;
using MySql.Data.Entity;
using MySql.Data.MySqlClient;

namespace Dalmevo.ManualDataEntry.Models
{
    [DbConfigurationType(typeof(MySqlEFConfiguration))]
    public class FormDbContext : IdentityDbContext<IdentityUser>
    {
        static FormDbContext()
        {
            // MariaDB names the utf8 charset utf8mb3, a name this driver does not know.
            var mapping = (IDictionary)typeof(MySqlConnection).Assembly.GetType("MySql.Data.MySqlClient.CharSetMap")
                .GetField("mapping", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            mapping["utf8mb3"] = mapping["utf8"];
        }

        public FormDbContext() : base("DefaultConnection")
        {
        }

        public DbSet<Diagnosis> Diagnoses { get; set; }

        public DbSet<UserToken> UserTokens { get; set; }

        public DbSet<FormFieldWrapper> FormFields { get; set; }
    }
}
