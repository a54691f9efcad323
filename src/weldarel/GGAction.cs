/*
 * Base game action with start and done flags; subclasses implement execute.
 */
using UnityEngine;

namespace weldarel {
    public abstract class GGAction {
        public bool isDone = false;

        public bool isStart = false;

        public abstract void execute();
    }
}
