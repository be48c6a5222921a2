/*
 * Contract for pooled objects: a popped flag plus hooks for pop, push and removal.
 */
namespace lanbevo.PoolSystem
{
    public interface IPoolObject
    {
        bool isPoped { get; }
        void OnPop();
        void OnPush();
        void OnRemove();
    }
}
