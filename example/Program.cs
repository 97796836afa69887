/*
 * Runs a console walkthrough against a server. It lists the server's database connections,
 * connects to the default one, and creates and reads back a user. It then creates an item,
 * consumes part of it and reads it back. Finally it tries a wrong password, deletes the item and
 * the user, and disconnects. The session from the first Connect carries each user and item call,
 * so it stays open until the deletes are done.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalroTix.xTend.Configuration;
using CalroTix.xTend.Core;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Logistics;
using Zaldazo.Utilities.Logging;

namespace xTendExample
{
    /// <summary>
    /// Connects to an xTend server, lists its database connections, stores and reads back a user and an item,
    /// shows the server's answer to a wrong password, and disconnects.
    /// Usage: mono xTendExample.exe SERVER[:PORT] USER PASSWORD
    /// With --log-manager it shows the Log Manager screen in a window instead.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the log window path.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The flag counts anywhere in args and wins over the server arguments, so no
            // connection is made.
            if (args.Contains("--log-manager"))
            {
                Application.Run(new Form { Text = "Log Manager", ClientSize = new System.Drawing.Size(862, 625),
                    Controls = { new LogManagerView { Dock = DockStyle.Fill } } });
                return 0;
            }
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: mono xTendExample.exe SERVER[:PORT] USER PASSWORD | --log-manager");
                // Exit code 2 marks a usage error, as opposed to 0 on success.
                return 2;
            }
            // A PORT suffix stays inside server and is passed on as written.
            string server = args[0], user = args[1], password = args[2];
            var connection = new ConnectionServices();
            Console.WriteLine("Database connections: " + string.Join(", ", connection.GetDatabaseConnections(server)));
            var database = connection.GetDefaultDatabaseConnection(server);
            Console.WriteLine("Default: " + database);

            var session = connection.Connect(server, user, password, database);
            Console.WriteLine("Connected, session " + session);

            var security = new UserSecurityServices();
            security.CreateUser(session, new User { UserName = "jdoe", FirstName = "Jane", LastName = "Doe" });
            var stored = security.GetUser(session, "jdoe");
            Console.WriteLine("User {0}: {1} {2} (id {3})", stored.UserName, stored.FirstName, stored.LastName, stored.Id);

            var items = new ItemServices();
            // The item is created with quantity 5000, so the printout below labels the read-back
            // quantity as what remains after consuming 120.
            var reel = items.CreateItem(session, new Item { UID = "REEL-0001", PartNumber = "RES-10K", Quantity = 5000, Classification = ItemClassification.Part });
            // Consuming goes by the Id from the created item, while the read-back below looks the
            // item up by its UID.
            items.ConsumeItem(session, reel.Id, 120, null);
            var read = items.GetItem(session, "REEL-0001");
            Console.WriteLine("Item {0}: part {1}, quantity {2} after consuming 120", read.UID, read.PartNumber, read.Quantity);

            try
            {
                // The probe's result is discarded, and only the exception message is printed; the
                // first session stays in use.
                connection.Connect(server, user, password + "-wrong", database);
            }
            catch (Exception e)
            {
                Console.WriteLine("Wrong password: " + e.Message);
            }

            // The deletes run before Disconnect because they need the open session.
            items.DeleteItem(session, reel.Id);
            security.DeleteUser(session, "jdoe");
            connection.Disconnect(session);
            Console.WriteLine("Disconnected");
            return 0;
        }
    }
}
