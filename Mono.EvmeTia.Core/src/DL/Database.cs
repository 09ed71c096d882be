/*
 * Wraps a sqlite-net connection opened with a key and guards its helpers with one shared lock
 * object, so calls from several threads run one at a time on the connection. Create is the entry
 * point: it makes the folder, opens the file and builds the schema only for a file that did not
 * exist before. Most read helpers copy their results into lists inside the lock, so the connection
 * is not used after the lock is released. ExecuteDefferedQuery instead reads under the lock while
 * it is enumerated. Save chooses Update or Insert from the entity's ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Mono.EvmeTia.Core.BL;
using Mono.EvmeTia.Core.BL.Models;
using SQLite;

namespace Mono.EvmeTia.Core.DL
{
   public class Database : SQLiteConnection
  {
    public static Database Create(string path,string name, string pass)
    {
      // The folder is path/name/Databases, and it is created first because opening the file does
      // not make missing folders.
      string directoryPath = Path.Combine(path, name, "Databases");
      if (!Directory.Exists(directoryPath))
      {
        Directory.CreateDirectory(directoryPath);
      }

      string databasePath = Path.Combine(directoryPath, "EvmeTia2.db3");

      // This is checked before the constructor runs, because opening the connection with
      // sqlite-net's default flags creates the file; checked afterwards, the file would always
      // exist and no tables would be made.
      bool createTables = !System.IO.File.Exists(databasePath);

      var database = new Database(databasePath, pass);

      if (createTables)
        database.CreateTables();

      return database;
    }

    static Database()
    {
      // sqlite-net's static initialiser installs the plain SQLite, which ignores the key; the
      // cipher-capable one (SQLite3 Multiple Ciphers) is installed after it.
      new SQLiteConnection(":memory:").Dispose();
      SQLitePCL.Batteries_V2.Init();
    }

    /// <summary>
    /// Every wrapper below takes this lock; base methods that are not wrapped, such as CreateTable,
    /// run without it.
    /// </summary>
    object locker;
    private Database(string path, string key)
        : base(new SQLiteConnectionString(path, true, key))
    {
      locker = new object();
    }

    public void CreateTables()
    {
      Console.WriteLine("Create tables!");

      CreateTable<Chat>();
      CreateTable<ChatsToContactsRelation>();

      Console.WriteLine("Chat table was created!");

      CreateTable<Message>();
      Console.WriteLine("Message table was created!");

      CreateTable<Contact>();
      Console.WriteLine("Contact table was created!");

      CreateTable<Mono.EvmeTia.Core.BL.Models.File>();
      Console.WriteLine("File table was created!");

      CreateTable<KeyValueModel>();
      Console.WriteLine("KeyValueModel table was created!");

      Console.WriteLine("Tables creation completed!");

      // Init is called only from here, so timing and tracing are switched off only for a newly
      // created database.
      Init();
    }

    private void Init()
    {
      TimeExecution = false;
      Trace = false;
    }

    public void RunInTransactionLocked(Action action)
    {
      lock (locker)
      {
        RunInTransaction(action);
      }
    }

   public List<T> Query<T>(string query, params object[] args) where T : new()
    {
      lock (locker)
      {
        return base.Query<T>(query, args);
      }
    }


   public IEnumerable<T> Get<T>() where T : IBusinessEntity, new()
   {
     lock (locker)
     {
       // ToList inside the lock reads every row before the lock is released; the Select is an
       // identity projection.
       return Table<T>().Select(i => i).ToList();
     }
   }

   public T Get<T>(Expression<Func<T, bool>> predicate) where T : IBusinessEntity, new()
   {
     lock (locker)
     {
       return Table<T>().Where(predicate).FirstOrDefault();
     }
   }
    
   public int Save<T>(T item) where T : IBusinessEntity
   {
     lock (locker)
     {
       // An ID above 0 is treated as an existing row and updated, while 0 or below inserts a new
       // row. The return value is sqlite-net's count of affected rows.
       return (item.ID > 0) ? Update(item) : Insert(item);
     }
   }

    public void SaveItems<T>(IEnumerable<T> items) where T  : IBusinessEntity
    {
      lock (locker)
      {
        // If a Save throws, the transaction is rolled back and the error passed on.
        BeginTransaction();
        try
        {
          foreach (var item in items)
          {
            Save(item);
          }
          Commit();
        }
        catch
        {
          Rollback();
          throw;
        }
      }
    }

   public void Delete<T>(int id) where T : IBusinessEntity, new()
   {
     lock (locker)
     {
       // A new T carrying only the given ID stands for the row, so the delete needs no read first.
       var item = new T { ID = id };
       Delete(item);
     }
   }

   public void Delete<T>(T item) where T : IBusinessEntity, new()
   {
     lock (locker)
     {
       base.Delete(item);
     }
   }

    public int CountTable<T>() where T : IBusinessEntity, new()
    {
      lock (locker)
      {
        var type = typeof(T);
        // The table name is the class name in double quotes; for T = Message the command is select
        // count (*) from "Message".
        var cmdText = string.Format("select count (*) from \"{0}\"", type.Name);
        var cmd = CreateCommand(cmdText);
        return cmd.ExecuteScalar<int>();
      }
    }

    public IEnumerable<T> ExecuteQuery<T>(string query, params object[] args) where T : IBusinessEntity, new()
    {
      lock (locker)
      {
        var cmd = CreateCommand(query, args);
        return cmd.ExecuteQuery<T>();
      }
    }

    public IEnumerable<T> ExecuteQueryObj<T>(string query, object[] args)
    {
      lock (locker)
      {
        var cmd = CreateCommand(query, args);
        return cmd.ExecuteQuery<T>();
      }
    }

    /// <summary>
    /// Because this is an iterator, nothing runs, including taking the lock, until the caller
    /// starts enumerating. The lock is released when enumeration ends or the enumerator is
    /// disposed.
    /// </summary>
    public IEnumerable<T> ExecuteDefferedQuery<T>(string query, object[] args) where T : IBusinessEntity, new()
    {
      lock (locker)
      {
        var cmd = CreateCommand(query, args);
        // The lock is held while the caller enumerates, so every row is read under it.
        foreach (var item in cmd.ExecuteDeferredQuery<T>())
          yield return item;
      }
    }

    public int Execute(string query, params object[] args)
    {
      lock (locker)
      {
        return base.Execute(query, args);
      }
    }

    public T Find<T>(Expression<Func<T, bool>> predicate) where T : IBusinessEntity, new()
    {
      lock (locker)
      {
        return Table<T>().Where(predicate).FirstOrDefault();
      }
    }

    public IEnumerable<T> FindAll<T>(Expression<Func<T, bool>> predicate) where T : IBusinessEntity, new()
    {
      lock (locker)
      {
        return Table<T>().Where(predicate).ToList();
      }
    }

    public int UpdateAll(IEnumerable objects)
    {
      lock (locker)
      {
        return base.UpdateAll(objects);
      }
    }
  }
}
