// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public partial class Behaviour : Component
	{
		internal bool _enabled = true;

		/// <summary>
		/// Enabling calls OnEnable and disabling OnDisable when the object is active in the scene.
		/// </summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}

		/// <summary>
		/// True once OnEnable was called and until OnDisable.
		/// </summary>
		public bool isActiveAndEnabled
		{
			get { return _enableCalled && !_destroyed; }
		}
	}
}
