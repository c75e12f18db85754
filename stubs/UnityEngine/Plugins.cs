// Stand-in for the plug-ins the game uses beside the engine: SRDebugger/SRF (the debug options
// panel), Unity IAP (UnityEngine.Purchasing, with a store a test fills), Playables/Timeline, and the
// Analytics and Networking namespaces the scripts import.
using System;
using System.Collections.Generic;

// ---- SRDebugger / SRF ----

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

/// <summary>The debug panel's entry point; it only keeps the option containers it is given.</summary>
public static class SRDebug
{
    public static readonly SRDebugService Instance = new SRDebugService();

    static SRDebug()
    {
        UnityEngine.Host.Resetting += () => Instance.OptionContainers.Clear();
    }
}

public class SRDebugService
{
    /// <summary>Every container added, in order (cleared by Host.Reset).</summary>
    public readonly List<object> OptionContainers = new List<object>();

    public void AddOptionContainer(object container)
    {
        OptionContainers.Add(container);
    }
}

namespace SRDebugger
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IncrementAttribute : Attribute
    {
        public IncrementAttribute(double increment)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NumberRangeAttribute : Attribute
    {
        public NumberRangeAttribute(double min, double max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class SortAttribute : Attribute
    {
        public SortAttribute(int priority)
        {
        }
    }
}

namespace SRF
{
    internal static class Placeholder { }
}

// ---- Unity IAP ----

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IExtensionProvider
    {
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }

        public ProductMetadata(string priceString, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        public Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> list = new List<Product>();

        internal void Add(Product product) { list.Add(product); }

        /// <summary>The product with this id, or null.</summary>
        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    /// <summary>
    /// Stand-in store: answers with the products (and prices) a test adds. Nothing is bought.
    /// </summary>
    public class StandInStoreController : IStoreController
    {
        private readonly ProductCollection collection = new ProductCollection();

        public ProductCollection products { get { return collection; } }

        public Product AddProduct(string id, string localizedPriceString, decimal localizedPrice, string isoCurrencyCode = "USD")
        {
            Product product = new Product(new ProductDefinition(id), new ProductMetadata(localizedPriceString, isoCurrencyCode, localizedPrice));
            collection.Add(product);
            return product;
        }
    }

    /// <summary>Stand-in for the store-specific extensions; it has none.</summary>
    public class StandInExtensionProvider : IExtensionProvider
    {
    }
}

// ---- Playables / Timeline ----

namespace UnityEngine.Playables
{
    [Serializable]
    public abstract class PlayableBehaviour
    {
        internal PlayableBehaviour CopyForPlayable()
        {
            return (PlayableBehaviour)MemberwiseClone();
        }
    }

    public struct PlayableGraph
    {
    }

    public struct Playable
    {
        internal PlayableBehaviour behaviour;
    }

    /// <summary>A playable running a copy of the template behaviour it was created from.</summary>
    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private Playable playable;

        /// <summary>The behaviour is a memberwise copy of template (a new T if there is none).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            ScriptPlayable<T> sp = new ScriptPlayable<T>();
            sp.playable.behaviour = template != null ? template.CopyForPlayable() : new T();
            return sp;
        }

        public T GetBehaviour()
        {
            return (T)playable.behaviour;
        }

        public static implicit operator Playable(ScriptPlayable<T> sp)
        {
            return sp.playable;
        }

        /// <summary>Reads back the behaviour of a playable CreatePlayable returned.</summary>
        public static explicit operator ScriptPlayable<T>(Playable p)
        {
            ScriptPlayable<T> sp = new ScriptPlayable<T>();
            sp.playable = p;
            return sp;
        }
    }

    /// <summary>A ScriptableObject in the engine; this build has none, so it is a plain Object.</summary>
    public abstract class PlayableAsset : Object
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Blending = 16
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }
}

// ---- Namespaces the scripts import but take nothing from ----

namespace UnityEngine.Analytics
{
    internal static class Placeholder { }
}

namespace UnityEngine.Networking
{
    internal static class Placeholder { }
}
