// Stand-in for the Unity engine (headless): YieldInstruction, Coroutine and AsyncOperation, the values
// a coroutine yields; the frame loop (UnityHost) resumes a coroutine when what it waits for is done.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal int m_ResumeFrame;
        internal bool m_Done;

        internal Coroutine() { }
    }

    // A scene load in progress (Application.LoadLevelAsync) or a finished task.
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation() { }

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
