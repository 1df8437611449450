/*
 * Synchronous contract to store, update, delete and check entities, one at a time or in lists.
 * Exists and Cleanup report as bool.
 */
using System.Collections.Generic;
using SQLite;

namespace Galnolio.DataAccess
{
    public interface IBaseDbRepository<T> where T : BaseEntity
    {
        void Persist(T item);
        void Persist(List<T> items);
        void Insert(T item);
        void Insert(List<T> items);
        void Update(T item);
        void Update(List<T> items);
        void Delete(T item);
        void Delete(List<T> items);
        bool Exists(T item);
        bool Cleanup();
    }
}
