// Stands in for the plug-ins: UnityEngine.Purchasing (billing: purchases fail as unpaid unless a test sets PurchasesPay), UnityEngine.Advertisements and GoogleMobileAds.Api (ads load at once and finish, reward and close), UnityStandardAssets.ImageEffects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}
	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		// Only a test's own code sets this; otherwise every purchase fails as unpaid.
		public static bool PurchasesPay;
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> m_Products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] modules) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { m_Products.Add(new Product(id, type, true)); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized runs synchronously, inside this call, with every added product
			// available. Unity IAP initializes asynchronously and can instead call
			// OnInitializeFailed.
			listener.OnInitialized(new Store { m_Listener = listener, products = new ProductCollection(builder.m_Products) }, new Store());
		}
		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener m_Listener;
			public ProductCollection products { get; set; }
			public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId) ?? new Product(productId, ProductType.Consumable, false)); }
			public void InitiatePurchase(Product product)
			{
				if (!product.availableToPurchase) m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				else if (!StandardPurchasingModule.PurchasesPay) m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				else m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}
	}

	public class ProductCollection
	{
		readonly List<Product> m_List;
		internal ProductCollection(List<Product> list) { m_List = list; }
		public Product WithID(string id) { return m_List.FirstOrDefault(p => p.definition.id == id); }
	}

	public class Product
	{
		internal Product(string id, ProductType type, bool available) { definition = new ProductDefinition(id, type); availableToPurchase = available; }
		public ProductDefinition definition { get; }
		public bool availableToPurchase { get; }
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; }
		public ProductType type { get; }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }
	public static class Advertisement
	{
		internal static bool s_bReady;
		public static void Initialize(string gameId, bool testMode) { s_bReady = true; }
		public static bool IsReady() { return s_bReady; }
		/// <summary>
		/// The callback gets Finished at once and nothing is shown. Unity Ads reports the result
		/// only after the ad has played.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions) { showOptions?.resultCallback?.Invoke(ShowResult.Finished); }
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}
	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
	public class Reward : EventArgs { public string Type { get; set; } public double Amount { get; set; } }
	public class CustomNativeEventArgs : EventArgs { }

	public class MobileAds { public static void Initialize(string appId) { } }

	public class RewardBasedVideoAd
	{
		internal bool m_bLoaded;
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		/// <summary>
		/// The load succeeds instantly and OnAdLoaded is raised inside this call. The Google Mobile
		/// Ads plug-in loads over the network, raises the event later and can raise
		/// OnAdFailedToLoad.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId) { m_bLoaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public bool IsLoaded() { return m_bLoaded; }
		public void Show()
		{
			if (!m_bLoaded) return;
			m_bLoaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		bool m_bLoaded;
		public InterstitialAd(string adUnitId) { }
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public void LoadAd(AdRequest request) { m_bLoaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public bool IsLoaded() { return m_bLoaded; }
		public void Show()
		{
			if (!m_bLoaded) return;
			m_bLoaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
		public void Destroy() { m_bLoaded = false; }
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : UnityEngine.MonoBehaviour { }
	public class VignetteAndChromaticAberration : PostEffectsBase { }
	public class BloomAndFlares : PostEffectsBase { }
	public class ScreenSpaceAmbientOcclusion : UnityEngine.MonoBehaviour { }
}
