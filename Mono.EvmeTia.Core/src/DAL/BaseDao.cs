/*
 * Generic data-access base that forwards get, find, save, delete and transaction calls for entity
 * type T to a Database. That Database must be attached through SetDatabase before any of these
 * calls run. Subclasses override the virtual methods to add steps around the plain storage calls.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.DL;

namespace Mono.EvmeTia.Core.DAL
{
    public abstract class BaseDao<T> : IBaseDao<T>, IDatabaseDao where T : IBusinessEntity, new()
    {
        protected readonly Dao _dao;

        /// <summary>
        /// Db stays null until SetDatabase is called, so any query before then throws
        /// NullReferenceException.
        /// </summary>
        protected Database Db { get; private set; }

        public BaseDao(Dao dao)
        {
            _dao = dao;
        }

        public void SetDatabase(Database database)
        {
            Db = database;
        }

        public virtual T Get(Expression<Func<T, bool>> predicate)
        {
            return Db.Get(predicate);
        }

        public virtual IEnumerable<T> GetMany()
        {
            return Db.Get<T>();
        }

        public virtual IEnumerable<T> GetMany(Expression<Func<T, bool>> predicate)
        {
            return Db.FindAll(predicate);
        }

        public virtual void Save(T t)
        {
            Db.Save(t);
        }

        public virtual void RemoveById(int id)
        {
            Db.Delete<T>(id);
        }

        public virtual void Remove(T t)
        {
            Db.Delete(t);
        }

        public void RunInTransaction(Action action)
        {
            Db.RunInTransactionLocked(action);
        }
    }
}
