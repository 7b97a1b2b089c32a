using System;
using System.Collections.Generic;

namespace EasyTimePlanner
{
    /// <summary>
    /// Collects disposable objects and disposes them, newest first, when its using block ends.
    /// </summary>
    public class Scope : IDisposable
    {
        private List<IDisposable> _items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            _items.Add(item);
        }

        public void Dispose()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
                _items[i].Dispose();
            _items.Clear();
        }
    }
}
