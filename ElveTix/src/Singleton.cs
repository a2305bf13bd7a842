namespace Welrano.RCPlugin.Venue
{
	/// <summary>
	/// Singleton templated class, providing an Instance property that
	/// provides the static instance for the parameterized type.
	/// For example:
	/// 
	/// Singleton&lt;SampleClass&gt;.Instance.SomeMemberOrMethod();
	/// </summary>
	public sealed class Singleton<T> where T : class, new()
	{
		/// <summary>
		/// Gets the static instance.
		/// </summary>
		/// <value>The instance.</value>
		public static T Instance
		{
			// The instance is made by the static initializer on first use of Singleton<T>, so T
			// needs a public parameterless constructor.
			get { return _instance; }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Singleton&lt;T&gt;"/> class.
        /// </summary>
		public Singleton()
		{
		}

		private static T _instance = new T();
	}
}
