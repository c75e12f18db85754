using System;
using System.ComponentModel;
using SRF;
using UnityEngine;

/// <summary>
/// User-defined options for the debugging panel.
/// </summary>
public class SROptions : INotifyPropertyChanged {
    /// <summary>
    /// One shared instance, which OnStartup registers with the debug panel.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    /// <summary>
    /// Backing field for the explicit INotifyPropertyChanged event, kept apart from the public
    /// PropertyChanged, which uses a different delegate type.
    /// </summary>
    private event PropertyChangedEventHandler InterfacePropertyChangedEventHandler;

    public static SROptions Current {
        get { return _current; }
    }

    /// <summary>
    /// Runs once, after the first scene has loaded.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    public static void OnStartup()
    {
        SRDebug.Instance.AddOptionContainer(Current);
    }

    /// <summary>
    /// Occurs when a property value is changed. Use <see cref="OnPropertyChanged" /> if calling manually.
    /// </summary>
    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Called when a property value is changed. This can be called to notifying the debug panel a property value has changed.
    /// </summary>
    /// <example>OnPropertyChanged("MyProperty");</example>
    /// <param name="propertyName">Property name.</param>
    public void OnPropertyChanged(string propertyName) {
        // Each listener list is raised on its own and checked for null, since either may have no
        // subscribers.
        if (PropertyChanged != null) {
            PropertyChanged(this, propertyName);
        }

        if (InterfacePropertyChangedEventHandler != null) {
            InterfacePropertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

	#region Attributes

	/// <summary>
	/// Changes the category for the specified element. 
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Property | AttributeTargets.Method,
		Inherited = true
	)]
	public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {
		/// <summary>
		/// These nested attributes only pass their arguments to the SRDebugger base types, so
		/// options here can use the short names.
		/// </summary>
		public DisplayNameAttribute(string displayName) : base(displayName) {}
	}

	/// <summary>
	/// Changes the increments the "number" will be incremented or decremented when using the up/down
	/// buttons.
	/// </summary>
	/// <remarks>
	/// Only applies to Int, Float and Double types.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IncrementAttribute : SRDebugger.IncrementAttribute {
		public IncrementAttribute(double increment)
			: base(increment) {}
	}

	/// <summary>
	/// Adds a clamp range to a number, constrains the option value to a specific range.
	/// </summary>
	/// <remarks>
	/// Only applies to Int, Float and Double types.
	/// Validates value on set, but does not apply on load.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NumberRangeAttribute : SRDebugger.NumberRangeAttribute {
		public NumberRangeAttribute(double min, double max)
			: base(min, max) {}
	}

	/// <summary>
	/// Sorts the listed options. Custom options are displayed after action and read only buttons. Default is zero.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, Inherited = true)]
	public sealed class SortAttribute : SRDebugger.SortAttribute {
		public SortAttribute(int priority)
			: base(priority) {}
	}

	#endregion

    #region INotifyPropertyChanged implementation

    /// <summary>
    /// Explicit implementation: interface subscribers go to InterfacePropertyChangedEventHandler,
    /// not to the public PropertyChanged event.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
        add { this.InterfacePropertyChangedEventHandler += value; }
        remove { this.InterfacePropertyChangedEventHandler -= value; }
    }

    #endregion
}
