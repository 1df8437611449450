/*
 * Contract for starting TestFairy asynchronously and tagging the session with a user id and email.
 */
using System.Threading.Tasks;

namespace DravaLio.Core
{
    public interface ITestFairy
    {
        Task Start();

        void Identify(string userId, string email);
    }
}
