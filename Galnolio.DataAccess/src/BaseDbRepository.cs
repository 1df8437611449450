/*
 * Generic SQLite repository for entities of type T. Each connection call is wrapped in the static
 * lock from BaseDatabaseLock, so repositories of every entity type take turns through one object.
 * The single-item and list overloads mirror each other. Existence checks and deletes find rows by
 * the entity's PrimaryKey. Exists and Cleanup return false on any exception instead of throwing.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace Galnolio.DataAccess
{
    public class BaseDbRepository<T> : BaseDatabaseLock, IBaseDbRepository<T> where T : BaseEntity, new()
    {
        public BaseDbRepository(SQLiteConnection connection) {
            Connection = connection;
        }

        protected SQLiteConnection Connection { get; private set; }

        public virtual void Persist(T entity) {
            lock (DatabaseLock) {
                Connection.InsertOrReplace(entity);
            }
        }

        /// <summary>
        /// The lock is held for the whole loop, and each entity is inserted or replaced by its own
        /// call.
        /// </summary>
        public virtual void Persist(List<T> entities) {
            lock (DatabaseLock) {
                foreach (var entity in entities) {
                    Connection.InsertOrReplace(entity);
                }
            }
        }

        public virtual void Insert(T entity) {
            lock (DatabaseLock) {
                Connection.Insert(entity);
            }
        }

        public virtual void Insert(List<T> entities) {
            lock (DatabaseLock) {
                // Passing true has sqlite-net run the whole list in one transaction.
                Connection.InsertAll(entities, true);
            }
        }

        public void Update(T entity) {
            lock (DatabaseLock) {
                Connection.Update(entity);
            }
        }

        public void Update(List<T> entities) {
            lock (DatabaseLock) {
                Connection.UpdateAll(entities, true);
            }
        }

        public virtual void Delete(T entity) {
            // Exists takes and releases the lock itself, so the check and the delete run under
            // separate lock holds. An entity with no stored row is skipped.
            if (Exists(entity)) {
                lock (DatabaseLock) {
                    Connection.Delete<T>(entity.PrimaryKey);
                }
            }
        }

        public virtual void Delete(List<T> entities) {
            foreach (var entity in entities) {
                Delete(entity);
            }
        }

        public bool Exists(T entity) {
            try {
                lock (DatabaseLock) {
                    // sqlite-net Get throws when no row has the key, and the catch below turns
                    // that into false.
                    return Connection.Get<T>(entity.PrimaryKey) != null;
                }
            }
            catch (Exception) {
                return false;
            }
        }

        public bool Cleanup() {
            try {
                lock (DatabaseLock) {
                    Connection.DeleteAll<T>();
                }
                return true;
            }
            catch (Exception) {
                return false;
            }          
        }
    }
}
