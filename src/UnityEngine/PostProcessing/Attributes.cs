/*
 * Inspector attributes for post-processing settings. Each one only stores its constructor argument
 * for editor code to read, and GetSetAttribute also carries a dirty flag that can be changed.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        /// <summary>
        /// Unlike name, this flag is not read-only and starts false.
        /// </summary>
        public bool dirty;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    /// <summary>
    /// A marker attribute that holds no data.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute {}
}
