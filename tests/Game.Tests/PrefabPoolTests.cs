/*
 * Checks that PrefabPool3DManager builds an instance of a prefab at a resource path, gives a
 * handed-back instance out again on the next create, and builds a new one once the pool is empty.
 */
using com.bribevex.Context.Game3D.manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PrefabPoolTests
    {
        [Fact]
        public void ABallShadowIsMadeFromItsPrefabAndReusedOnceGivenBack()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            var path = "Prefabs/Game3D/SphereShadow";
            var table = new GameObject("Table");
            var first = PrefabPool3DManager.createPrefab(path);
            Assert.Equal("SphereShadow(Clone)", first.name);
            // The instance is put under a table object before it is given back to the pool.
            first.transform.SetParent(table.transform);

            PrefabPool3DManager.deletePrefab(path, first);
            // A create right after the delete must return the same object given back.
            Assert.Same(first, PrefabPool3DManager.createPrefab(path));

            var second = PrefabPool3DManager.createPrefab(path);
            // The pool's one instance is out, so this create builds a new object.
            Assert.NotSame(first, second);
        }
    }
}
