// Stand-in for UnityEngine.ParticleSystem and ParticleSystemRenderer: the particle array, maxParticles and emission; nothing moves or is drawn.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds up to main.maxParticles particles, set through SetParticles and read through GetParticles.
	/// </summary>
	public partial class ParticleSystem : Component
	{
		private Particle[] _particles = new Particle[0];
		private int _maxParticles = 1000;
		private bool _emissionEnabled = true;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(); } }

		public bool IsAlive()
		{
			return _particles.Length > 0;
		}

		public void Clear(bool inWithChildren)
		{
			_particles = new Particle[0];
		}

		/// <summary>
		/// Copies the live particles into outParticles and returns how many were copied.
		/// </summary>
		public int GetParticles(Particle[] outParticles)
		{
			int count = Math.Min(_particles.Length, outParticles.Length);
			Array.Copy(_particles, outParticles, count);
			return count;
		}

		/// <summary>
		/// The first inSize entries (at most maxParticles) become the live particles.
		/// </summary>
		public void SetParticles(Particle[] inParticles, int inSize)
		{
			int count = Math.Min(Math.Min(inSize, inParticles.Length), _maxParticles);
			_particles = new Particle[count];
			Array.Copy(inParticles, _particles, count);
		}

		public partial struct Particle
		{
			public Vector3 position { get; set; }
			public float startSize { set { } }
			public Color32 startColor { get; set; }
		}

		public partial struct MinMaxCurve
		{
			public float constantMin { set { } }
			public float constantMax { set { } }
		}

		public partial struct MainModule
		{
			private readonly ParticleSystem _system;

			internal MainModule(ParticleSystem inSystem) { _system = inSystem; }

			/// <summary>
			/// Lowering it drops the particles beyond the new limit.
			/// </summary>
			public int maxParticles
			{
				get { return _system._maxParticles; }
				set
				{
					_system._maxParticles = value;
					if (_system._particles.Length > value)
					{
						Array.Resize(ref _system._particles, value);
					}
				}
			}

			public MinMaxCurve startSize
			{
				get { return new MinMaxCurve(); }
				set { }
			}
		}

		public partial struct EmissionModule
		{
			private readonly ParticleSystem _system;

			internal EmissionModule(ParticleSystem inSystem) { _system = inSystem; }

			public bool enabled
			{
				get { return _system._emissionEnabled; }
				set { _system._emissionEnabled = value; }
			}
		}

		public partial struct ShapeModule
		{
			public float radius
			{
				set { }
			}
		}
	}

	public partial class ParticleSystemRenderer : Renderer
	{
	}
}
