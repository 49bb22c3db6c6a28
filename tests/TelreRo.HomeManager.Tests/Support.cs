/*
 * Helpers shared by the tests. Ui answers modal dialogs with Windows Forms timers, whose ticks run
 * inside the modal loop of ShowDialog or a message box on the test thread. Each test class derives
 * from UiTest, whose constructor disposes timers left by an earlier test. TestDatabase creates
 * Firebird databases and points the static database settings at them, which later database calls
 * in the process use. Test parallelization is disabled for the assembly, so tests do not run in
 * parallel against this shared static state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using TelreRo.Common.DAL;
using TelreRo.HomeManager.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelreRo.HomeManager.Tests
{
    /// <summary>Drives the dialogs a tested call shows, from a Windows Forms timer on the test's thread.</summary>
    static class Ui
    {
        /// <summary>
        /// Every timer made here, so Reset can stop handlers that never found their dialog.
        /// </summary>
        static List<Timer> timers = new List<Timer>();
        /// <summary>
        /// An exception from a When action, kept until Show can rethrow it on the test's side.
        /// </summary>
        static Exception failure;

        /// <summary>Stops what an earlier test left waiting.</summary>
        public static void Reset()
        {
            foreach (Timer timer in timers)
                timer.Dispose();
            timers.Clear();
            // Clearing it keeps an old failure from being thrown by a later Show.
            failure = null;
        }

        static Timer NewTimer()
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timers.Add(timer);
            return timer;
        }

        /// <summary>Shows the dialog; a failure of an action run on it is thrown here.</summary>
        public static DialogResult Show(Form form)
        {
            // The timers tick inside this modal loop, which is where When actions run.
            DialogResult result = form.ShowDialog();
            if (failure != null)
                throw new Exception("Dialog action failed", failure);
            return result;
        }

        /// <summary>Once a visible form that matches is open, runs the action on it (once); a failure closes it.</summary>
        public static void When(Func<Form, bool> match, Action<Form> action)
        {
            Timer timer = NewTimer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // A copy is iterated because the action or a close can change OpenForms.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Visible && match(form))
                    {
                        // The timer is stopped before the action so a nested modal loop inside the
                        // action cannot run it again.
                        timer.Stop();
                        timer.Dispose();
                        try
                        {
                            action(form);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            // Closing the form ends ShowDialog, so Show can throw the stored
                            // failure.
                            form.Close();
                        }
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static bool IsMessageBox(Form form)
        {
            // Message boxes are recognized by the full name of their form type.
            return form.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm";
        }

        /// <summary>The caption and message of a message box.</summary>
        public static string Text(Form form)
        {
            string text = form.Text;
            // Appends every non-public string field of the form's own type, which is where the
            // tests look for the message text.
            foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(string))
                    text += "\n" + field.GetValue(form);
            return text;
        }

        /// <summary>Answers the next message boxes in turn with the results and records their text.</summary>
        public static void Answer(List<string> seen, params DialogResult[] results)
        {
            List<Form> handled = new List<Form>();
            Timer timer = NewTimer();
            timer.Tick += delegate
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    // The handled list keeps a box that is still closing from being answered
                    // twice.
                    if (form.Visible && IsMessageBox(form) && !handled.Contains(form))
                    {
                        handled.Add(form);
                        seen.Add(Text(form));
                        // The Nth box gets the Nth result; setting DialogResult on a modal form
                        // closes it.
                        form.DialogResult = results[handled.Count - 1];
                        // After the last result the timer stops, so later boxes are left
                        // unanswered.
                        if (handled.Count == results.Length)
                        {
                            timer.Stop();
                            timer.Dispose();
                        }
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types, because a type's non-public fields do not include private
            // fields declared in its base classes.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Invoke(object owner, string method, params object[] arguments)
        {
            // Looks only on the owner's own type for a non-public instance method.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
        }
    }

    /// <summary>Each test starts with no dialog handler of an earlier test waiting.</summary>
    public abstract class UiTest
    {
        protected UiTest()
        {
            // xUnit creates a new test class instance for each test, so this runs before every
            // test.
            Ui.Reset();
        }
    }

    /// <summary>Databases for the tests: new embedded files in upper-case paths, and the server's alias.</summary>
    static class TestDatabase
    {
        public const string Folder = "/HOMEMANAGER/TESTS";
        public const string ServerFile = "/HOMEMANAGER/SERVER.FDB";

        public static string NewPath(string name)
        {
            Directory.CreateDirectory(Folder);
            // The name is upper-cased and given eight GUID characters, e.g. "report" becomes
            // /HOMEMANAGER/TESTS/REPORT plus eight characters plus .FDB.
            return Folder + "/" + name.ToUpperInvariant() + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant() + ".FDB";
        }

        public static void Use(DatabaseType type, string path)
        {
            // Both the HomeManager settings and the Common Firebird settings are set, so code
            // using either reaches the same database.
            TelreRoDatabase.dbType = type;
            TelreRoDatabase.DatabaseName = "HomeManager";
            TelreRoDatabase.DatabasePath = path;
            TelreRo.Common.DAL.FirebirdDatabase.DatabaseName = "HomeManager";
        }

        /// <summary>A new embedded database at schema version 1, or upgraded to 2, that TelreRoDatabase uses.</summary>
        public static string Create(string name, bool upgrade)
        {
            string path = NewPath(name);
            Use(DatabaseType.FirebirdEmbedded, path);
            HomeManagerDatabase database = new HomeManagerDatabase(path);
            database.Create();
            if (upgrade)
                database.UpdateSchema();
            return path;
        }

        /// <summary>A new database behind the server's alias HomeManager, used through localhost.</summary>
        public static void CreateOnServer()
        {
            // Pooled connections are dropped first so none holds the server file open while it is
            // deleted.
            FbConnection.ClearAllPools();
            if (File.Exists(ServerFile))
                File.Delete(ServerFile);
            // The file is first created through the embedded engine at the path the server's alias
            // uses.
            Use(DatabaseType.FirebirdEmbedded, ServerFile);
            new HomeManagerDatabase(ServerFile).Create();
            // Pools are cleared again so the embedded connections release the file before the
            // server opens it.
            FbConnection.ClearAllPools();
            Use(DatabaseType.FirebirdServer, "localhost");
        }

        public static object Scalar(string sql, params object[] values)
        {
            // The connection string comes from the current settings, so Use or Create must run
            // first.
            using (FbConnection connection = new FbConnection(TelreRoDatabase.ConnectionString))
            using (FbCommand command = new FbCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                object result = command.ExecuteScalar();
                connection.Close();
                // Clearing pools after each query keeps the database file from staying open
                // between calls.
                FbConnection.ClearAllPools();
                return result;
            }
        }
    }
}
