// Stand-in for the Unity engine: objects, components and scripts, with only the members the game calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool itsDestroyed;

		public static implicit operator bool( Object theObject )
		{
			return (object)theObject != null && ! theObject.itsDestroyed;
		}

		/// <summary>
		/// Destruction is immediate here and a GameObject's children survive it; Unity defers
		/// destruction to the end of the frame and destroys the children too.
		/// </summary>
		public static void Destroy( Object theObject )
		{
			if( theObject.itsDestroyed ) return;
			theObject.itsDestroyed = true;
			if( theObject is GameObject theGameObject ) theGameObject.itsComponents.ForEach( Destroy );
			if( theObject is MonoBehaviour theScript && theScript.itsAwoken ) Player.Call( theScript , "OnDestroy" );
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> itsComponents = new List<Component>();
		private bool itsActive = true;

		public GameObject( string theName )
		{
			name = theName;
			Player.itsObjects.Add( this );
			transform = AddComponent<Transform>();
		}

		public bool activeSelf => itsActive;

		public bool activeInHierarchy => itsActive && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		/// <summary>
		/// Only the flag changes here; Unity calls OnEnable or OnDisable at once, and Awake on
		/// first activation, which here waits for Player.Frame.
		/// </summary>
		public void SetActive( bool theValue )
		{
			itsActive = theValue;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var theComponent = new T();
			theComponent.gameObject = this;
			itsComponents.Add( theComponent );
			if( theComponent is MonoBehaviour theScript ) Player.itsScripts.Add( theScript );
			return theComponent;
		}

		public T GetComponent<T>()
		{
			return Components<T>().FirstOrDefault();
		}

		// the components of that type that are not destroyed, in the order they were added
		internal IEnumerable<T> Components<T>()
		{
			return itsComponents.Where( theComponent => theComponent ).OfType<T>();
		}

		// the first active object of that name
		public static GameObject Find( string theName )
		{
			return Player.itsObjects.FirstOrDefault( theObject => theObject.name == theName && theObject.activeInHierarchy );
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			var theFound = new List<T>();
			if( includeInactive || gameObject.activeInHierarchy )
			{
				theFound.AddRange( gameObject.Components<T>() );
				foreach( var theChild in transform.itsChildren ) theFound.AddRange( theChild.GetComponentsInChildren<T>( includeInactive ) );
			}
			return theFound.ToArray();
		}

		public void SendMessage( string methodName , object value , SendMessageOptions options )
		{
			foreach( var theScript in gameObject.Components<MonoBehaviour>().ToList() )
			{
				var theMethod = theScript.GetType().GetMethod( methodName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				theMethod?.Invoke( theScript , theMethod.GetParameters().Length == 0 ? null : new[] { value } );
			}
		}

		public void SendMessage( string methodName , SendMessageOptions options )
		{
			SendMessage( methodName , null , options );
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> itsChildren = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

		// keeps the world position, as Unity does
		public void SetParent( Transform theParent )
		{
			Vector3 thePosition = position;
			parent = theParent;
			// The old parent keeps this child in its list and a null parent throws here; Unity
			// moves the child and takes null as unparenting.
			theParent.itsChildren.Add( this );
			localPosition = thePosition - theParent.position;
		}

		// a direct child, inactive ones included
		public Transform Find( string theName )
		{
			return itsChildren.FirstOrDefault( theChild => theChild.gameObject.name == theName );
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool itsAwoken;
		internal bool itsStarted;

		public static void print( object message )
		{
			System.Console.WriteLine( message );
		}

		public void StartCoroutine( string methodName )
		{
			StartCoroutine( methodName , null );
		}

		public void StartCoroutine( string methodName , object value )
		{
			var theMethod = GetType().GetMethod( methodName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			var theArguments = theMethod.GetParameters().Length == 0 ? null : new[] { value };
			Player.Run( this , (System.Collections.IEnumerator)theMethod.Invoke( this , theArguments ) );
		}
	}
}
