// Stand-in for the Unity engine: the UI components, UnityEvent and the EventSystem that delivers a player's clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private readonly List<Action> itsListeners = new List<Action>();

		public void AddListener( Action call ) => itsListeners.Add( call );

		public void Invoke() => itsListeners.ForEach( theListener => theListener() );
	}

	public class UnityEvent<T>
	{
		private readonly List<Action<T>> itsListeners = new List<Action<T>>();

		public void AddListener( Action<T> call ) => itsListeners.Add( call );

		public void Invoke( T arg ) => itsListeners.ForEach( theListener => theListener( arg ) );
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public struct SpriteState
	{
		public Sprite selectedSprite;
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public readonly UnityEvent onClick = new UnityEvent();
		public SpriteState spriteState;
	}

	public class Toggle : Selectable
	{
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private bool itsIsOn;

		public bool isOn
		{
			get => itsIsOn;
			set
			{
				if( itsIsOn != value )
				{
					itsIsOn = value;
					onValueChanged.Invoke( value );
				}
			}
		}

		public void SetIsOnWithoutNotify( bool value ) => itsIsOn = value;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Unity's EventSystem is a component that routes pointer input through raycasters; this static
	/// one only offers Click, which reaches a control by name with no raycast or pointer events.
	/// </summary>
	public static class EventSystem
	{
		// a player's click on the button or toggle of that name: only when it is shown and interactable
		public static void Click( string theName )
		{
			var theTarget = Player.itsObjects.Where( theObject => theObject.name == theName && theObject.activeInHierarchy )
				.Select( theObject => theObject.GetComponent<UI.Selectable>() ).FirstOrDefault( theSelectable => theSelectable );
			if( ! theTarget || ! theTarget.interactable ) return;
			if( theTarget is UI.Toggle theToggle ) theToggle.isOn = ! theToggle.isOn;
			else ( (UI.Button)theTarget ).onClick.Invoke();
		}
	}
}
