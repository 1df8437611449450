/*
 * Task-returning version of the repository contract for asynchronous callers. It adds WithChildren
 * variants of persist, insert and update, each for one item or a list. Exists and Cleanup yield
 * their bool results through the task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galnolio.DataAccess
{
    public interface IBaseAsyncDbRepository<T> where T : BaseEntity
    {
        Task Persist(T item);
        Task Persist(List<T> items);
        Task Insert(T item);
        Task Insert(List<T> items);
        Task Update(T item);
        Task Update(List<T> items);
        Task Delete(T item);
        Task Delete(List<T> items);
        Task<bool> Exists(T item);
        Task<bool> Cleanup();
        Task PersistWithChildren(T item);
        Task PersistWithChildren(List<T> items);
        Task InsertWithChildren(T item);
        Task InsertWithChildren(List<T> items);
        Task UpdateWithChildren(T item);
        Task UpdateWithChildren(List<T> items);
    }
}
