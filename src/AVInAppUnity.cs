/*
 * Holds the catalogue of in-app products, each an AVInAppID carrying a display name and one store
 * ID per platform, and the abstract store class that platform subclasses implement. Static fields
 * define every product, and PurchaseList, built from them, is the array the shown code iterates. A
 * lazily created singleton gives access to the concrete subclass, and Initialize must run once so
 * that each product passes through PostProcessPurchaseInformation before the OnStart hook.
 * Subclasses report results through the protected helpers, which invoke a product's OnBought
 * action, the success and data-updated callbacks, or the failure event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract so that each platform subclass supplies the five store calls declared below. As a
/// MonoBehaviour, an instance can only exist as a component on a GameObject, which is why Instance
/// builds one with AddComponent rather than calling a constructor.
/// </summary>
public abstract class AVInAppUnity : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the Instance getter. Unity's overloaded null comparison reports a destroyed
    /// component as null, so the next read of Instance after this object is destroyed creates a new
    /// one.
    /// </summary>
    private static AVInAppUnity m_Instance;

    /// <summary>
    /// Static, so it is shared by every instance and subclass. Once any instance's Initialize has
    /// run, later calls on any instance do nothing and the Instance warning stops.
    /// </summary>
    private static bool m_HasInitialised = false;

    /// <summary>
    /// A consumable coin pack. Managed is left unset, so it is not treated as a one-time purchase,
    /// and Display holds the amount as fixed text rather than formatted text. Each platform field
    /// holds that store's product ID, and a subclass picks the one for its store; the Amazon
    /// subclass reads AmazonID when it requests, registers and matches purchases.
    /// </summary>
    public static AVInAppID BronzePurchase = new AVInAppID
                                                  {
                                                      Name = "4,999 Coins",
                                                      AndroidID = "angry_gran_run_4999_coins",
                                                      iOSID = "com.torriro.angrygranrun.store.coinpack1",
                                                      AmazonID = "angrygranrun061220124999",
                                                      MacID = "com.torriro.macangrygranrun.store.coinpack1",
                                                      WindowsPhoneID = "angry_gran_run_4999_coins",
                                                      Display = "4,999"
                                                  };

    public static AVInAppID SilverPurchase = new AVInAppID
                                                 {
                                                     Name = "50,000 Coins",
                                                     AndroidID = "angry_gran_run_50000_coins",
                                                     iOSID = "com.torriro.angrygranrun.store.coinpack2",
                                                     AmazonID = "angrygranrun0612201250000",
                                                     MacID = "com.torriro.macangrygranrun.store.coinpack2",
                                                     WindowsPhoneID = "angry_gran_run_50000_coins",
                                                     Display = "50,000",
                                                 };

    public static AVInAppID GoldPurchase = new AVInAppID
                                               {
                                                   Name = "300,000 Coins",
                                                   AndroidID = "angry_gran_run_250000_coins",
                                                   iOSID = "com.torriro.angrygranrun.store.coinpack3",
                                                   AmazonID = "angrygranrun06122012300000",
                                                   MacID = "com.torriro.macangrygranrun.store.coinpack3",
                                                   WindowsPhoneID = "angry_gran_run_250000_coins",
                                                   Display = "300,000",
                                               };

    public static AVInAppID GoldLargePurchase = new AVInAppID
                                                    {
                                                        Name = "1,000,000 Coins",
                                                        AndroidID = "angry_gran_run_1000000_coins",
                                                        iOSID = "com.torriro.angrygranrun.store.coinpack4",
                                                        AmazonID = "angrygranrun061220121000000",
                                                        MacID = "com.torriro.macangrygranrun.store.coinpack4",
                                                        WindowsPhoneID = "angry_gran_run_1000000_coins",
                                                        Display = "1,000,000",
                                                    };

    /// <summary>
    /// This class grants nothing from Name or Display. A purchase is delivered only through the
    /// entry's OnBought action, which FireOnBought invokes.
    /// </summary>
    public static AVInAppID GoldSuperLargePurchase = new AVInAppID
                                                         {
                                                             Name = "2,200,000 Coins",
                                                             AndroidID = "angry_gran_run_2200000coins",
                                                             iOSID = "com.torriro.angrygranrun.store.coinpack5",
                                                             AmazonID = "angrygranrun190920132200000",
                                                             MacID = "com.torriro.macangrygranrun.store.coinpack5",
                                                             WindowsPhoneID = "angry_gran_run_2200000coins",
                                                             Display = "2,200,000",
                                                         };

    /// <summary>
    /// Name is built with the N0 format, which adds culture-specific group separators and no
    /// decimals. 30 gives "30 Gems" in every culture, while the 1500 in GemPurchase4 gives "1,500
    /// Gems" under an English culture but "1.500 Gems" under one that groups digits with a dot.
    /// Display is a literal and never varies. The names are computed once, when the static fields
    /// are first initialised, so the culture in effect at that moment is the one that sticks.
    /// </summary>
    public static AVInAppID GemPurchase1 = new AVInAppID
                                               {
                                                   Name = 30.ToString("N0") + " Gems",
                                                   AndroidID = "angry_gran_run_30_gems",
                                                   iOSID = "com.torriro.angrygranrun.store.gempack1",
                                                   AmazonID = "angrygranrun1909201330gems",
                                                   MacID = "com.torriro.macangrygranrun.store.gempack1",
                                                   WindowsPhoneID = "angry_gran_run_30_gems",
                                                   Display = "30",
                                               };

    public static AVInAppID GemPurchase2 = new AVInAppID
                                               {
                                                   Name = 150.ToString("N0") + " Gems",
                                                   AndroidID = "angry_gran_run_150_gems",
                                                   iOSID = "com.torriro.angrygranrun.store.gempack2",
                                                   AmazonID = "angrygranrun19092013150gems",
                                                   MacID = "com.torriro.macangrygranrun.store.gempack2",
                                                   WindowsPhoneID = "angry_gran_run_150_gems",
                                                   Display = "150",
                                               };

    public static AVInAppID GemPurchase3 = new AVInAppID
                                               {
                                                   Name = 450.ToString("N0") + " Gems",
                                                   AndroidID = "angry_gran_run_450_gems",
                                                   iOSID = "com.torriro.angrygranrun.store.gempack3",
                                                   AmazonID = "angrygranrun19092013450gems",
                                                   MacID = "com.torriro.macangrygranrun.store.gempack3",
                                                   WindowsPhoneID = "angry_gran_run_450_gems",
                                                   Display = "450",
                                               };

    public static AVInAppID GemPurchase4 = new AVInAppID
                                               {
                                                   Name = 1500.ToString("N0") + " Gems",
                                                   AndroidID = "angry_gran_run_1500_gems",
                                                   iOSID = "com.torriro.angrygranrun.store.gempack4",
                                                   AmazonID = "angrygranrun190920131500gems",
                                                   MacID = "com.torriro.macangrygranrun.store.gempack4",
                                                   WindowsPhoneID = "angry_gran_run_1500_gems",
                                                   Display = "1,500",
                                               };

    /// <summary>
    /// Managed = true marks a one-time product. The Amazon subclass passes !Managed, here false, as
    /// AddSkuKey's second argument. On a purchase notification it delivers the product only if a
    /// PlayerPrefs flag, stored under a scrambled form of the store ID, is still 0, and then sets
    /// that flag to 1, so a repeated notification delivers nothing more. No Display text is set
    /// here.
    /// </summary>
    public static AVInAppID DiamondPurchase = new AVInAppID
                                                  {
                                                      Name = "Resource Pack",
                                                      AndroidID = "angry_gran_run_resource_pack",
                                                      iOSID = "com.torriro.angrygranrun.store.resourcepack",
                                                      AmazonID = "angrygranrun06122012resourceNew",
                                                      MacID = "com.torriro.macangrygranrun.store.resourcepack",
                                                      WindowsPhoneID = "angry_gran_run_resource_pack",
                                                      Managed = true
                                                  };

    /// <summary>
    /// Managed is left at its default, so the Amazon subclass delivers this entry again on every
    /// notification, unlike DiamondPurchase. It is also the first entry in PurchaseList, so it is
    /// the first one post-processed.
    /// </summary>
    public static AVInAppID ResourceProPurchase = new AVInAppID
                                                  {
                                                      Name = "Resource Pro Pack",
                                                      AndroidID = "angry_gran_run_pro_resource_pack",
                                                      iOSID = "com.torriro.angrygranrun.store.resourcepackproconsumable",
                                                      AmazonID = "angry_gran_run_pro_resource_pack",
                                                      MacID = "",
                                                      WindowsPhoneID = "angry_gran_run_pro_resource_pack",
                                                  };

    /// <summary>
    /// Every character entry from here through RajSlumboyPurchase sets both Managed and
    /// isPlayableChracter, so each outfit follows the one-time delivery rule described at
    /// DiamondPurchase.
    /// </summary>
    public static AVInAppID Xmas12DaysPurchase = new AVInAppID
                                                     {
                                                         Name = "12 Days of Xmas",
                                                         AndroidID = "angry_gran_run_snowman_outfit",
                                                         iOSID = "com.torriro.angrygranrun.store.xmasunlock",
                                                         AmazonID = "angrygranrun06122012snowmanoutfit",
                                                         MacID = "com.torriro.macangrygranrun.store.xmasunlock",
                                                         WindowsPhoneID = "angry_gran_run_snowman_outfit",
                                                         Managed = true,
                                                         isPlayableChracter = true
                                                     };
	
    public static AVInAppID Cupid7DaysPurchase = new AVInAppID
                                                     {
                                                         Name = "Cupid",
                                                         AndroidID = "angry_gran_run_cupid_outfit",
                                                         iOSID = "com.torriro.angrygranrun.store.valentineunlock",
                                                         AmazonID = "angrygranrun06122012cupidoutfit",
                                                         MacID = "",
                                                         WindowsPhoneID = "angry_gran_run_cupid_outfit",
                                                         Managed = true,
                                                         isPlayableChracter = true
                                                     };
	
    public static AVInAppID Easter7DaysPurchase = new AVInAppID
                                                      {
                                                          Name = "Easter Bunny",
                                                          AndroidID = "angry_gran_run_bunny_outfit",
                                                          iOSID = "com.torriro.angrygranrun.store.easterbunnyunlock",
                                                          AmazonID = "angrygranrun01042014easterbunnyoutfit",
                                                          MacID = "",
                                                          WindowsPhoneID = "angry_gran_run_easter_bunny_outfit",
                                                          Managed = true,
                                                          isPlayableChracter = true
                                                      };
    
    public static AVInAppID Football7DaysPurchase = new AVInAppID
                                                        {
                                                            Name = "Rio",
                                                            AndroidID = "angry_gran_run_rio_outfit",
                                                            iOSID = "com.torriro.angrygranrun.store.riounlock",
                                                            AmazonID = "angry_gran_run_rio_outfit",
                                                            MacID = "",
                                                            WindowsPhoneID = "angry_gran_run_rio_outfit",
                                                            Managed = true,
                                                            isPlayableChracter = true
                                                        };
    
    public static AVInAppID India7DaysPurchase = new AVInAppID
                                                     {
                                                         Name = "Raj",
                                                         AndroidID = "angry_gran_run_raj_outfit",
                                                         iOSID = "com.torriro.angrygranrun.store.indiaunlock",
                                                         AmazonID = "angry_gran_run_raj_outfit",
                                                         MacID = "",
                                                         WindowsPhoneID = "angry_gran_run_raj_outfit",
                                                         Managed = true,
                                                         isPlayableChracter = true
                                                     };
    
    public static AVInAppID SkeletonPurchase = new AVInAppID
                                                   {
                                                       Name = "Bones",
                                                       AndroidID = "angry_gran_run_skeleton_outfit",
                                                       iOSID = "com.torriro.angrygranrun.store.skeleton",
                                                       AmazonID = "angry_gran_run_skeleton_outfit",
                                                       MacID = "",
                                                       WindowsPhoneID = "angry_gran_run_skeleton_outfit",
                                                       Managed = true,
                                                       isPlayableChracter = true
                                                   };

    public static AVInAppID SantaPurchase = new AVInAppID
                                                {
                                                    Name = "Santa",
                                                    AndroidID = "angry_gran_run_santa_outfit",
                                                    iOSID = "com.torriro.angrygranrun.store.santa",
                                                    AmazonID = "angry_gran_run_santa_outfit",
                                                    MacID = "",
                                                    WindowsPhoneID = "angry_gran_run_santa_outfit",
                                                    Managed = true,
                                                    isPlayableChracter = true
                                                };

    public static AVInAppID RussianGirlPurchase = new AVInAppID
                                                      {
                                                          Name = "Maria",
                                                          AndroidID = "angry_gran_run_maria_outfit",
                                                          iOSID = "com.torriro.angrygranrun.store.maria",
                                                          AmazonID = "angry_gran_run_maria_outfit",
                                                          MacID = "",
                                                          WindowsPhoneID = "angry_gran_run_maria_outfit",
                                                          Managed = true,
                                                          isPlayableChracter = true
                                                      };

    public static AVInAppID HeartPurchase = new AVInAppID
                                                {
                                                    Name = "Heart",
                                                    AndroidID = "angry_gran_run_heart_outfit",
                                                    iOSID = "com.torriro.angrygranrun.store.heart",
                                                    AmazonID = "angry_gran_run_heart_outfit",
                                                    MacID = "",
                                                    WindowsPhoneID = "angry_gran_run_heart_outfit",
                                                    Managed = true,
                                                    isPlayableChracter = true
                                                };

    public static AVInAppID MexicanPurchase = new AVInAppID
                                                  {
                                                      Name = "Carlos",
                                                      AndroidID = "angry_gran_run_mexican_outfit",
                                                      iOSID = "com.torriro.angrygranrun.store.mexican",
                                                      AmazonID = "angry_gran_run_mexican_outfit",
                                                      MacID = "",
                                                      WindowsPhoneID = "angry_gran_run_mexican_outfit",
                                                      Managed = true,
                                                      isPlayableChracter = true
                                                  };

    public static AVInAppID GuardPurchase = new AVInAppID
                                                {
                                                    Name = "Harry",
                                                    AndroidID = "angry_gran_run_guard_outfit",
                                                    iOSID = "com.torriro.angrygranrun.store.guard",
                                                    AmazonID = "angrygranrunroyalguardoutfit",
                                                    MacID = "",
                                                    WindowsPhoneID = "angry_gran_run_guard_outfit",
                                                    Managed = true,
                                                    isPlayableChracter = true
                                                };

    public static AVInAppID BrazilianGirlPurchase = new AVInAppID
                                                        {
                                                            Name = "Jess",
                                                            AndroidID = "angry_gran_run_jess_outfit",
                                                            iOSID = "com.torriro.angrygranrun.store.jess",
                                                            AmazonID = "angrygranrunjessoutfit",
                                                            MacID = "",
                                                            WindowsPhoneID = "angry_gran_run_jess_outfit",
                                                            Managed = true,
                                                            isPlayableChracter = true
                                                        };

    public static AVInAppID RollerBladerPurchase = new AVInAppID
                                                       {
                                                           Name = "Chad",
                                                           AndroidID = "angry_gran_run_chad_outfit",
                                                           iOSID = "com.torriro.angrygranrun.store.chad",
                                                           AmazonID = "angrygranrunchadoutfit",
                                                           MacID = "",
                                                           WindowsPhoneID = "angry_gran_run_chad_outfit",
                                                           Managed = true,
                                                           isPlayableChracter = true
                                                       };

    public static AVInAppID CarpetManPurchase = new AVInAppID
                                                    {
                                                        Name = "Ali",
                                                        AndroidID = "angry_gran_run_ali_outfit",
                                                        iOSID = "com.torriro.angrygranrun.store.ali",
                                                        AmazonID = "angrygranrunalioutfit",
                                                        MacID = "",
                                                        WindowsPhoneID = "angry_gran_run_ali_outfit",
                                                        Managed = true,
                                                        isPlayableChracter = true
                                                    };

    public static AVInAppID KangarooPurchase = new AVInAppID
                                                   {
                                                       Name = "Roo",
                                                       AndroidID = "angry_gran_run_roo_outfit",
                                                       iOSID = "com.torriro.angrygranrun.store.roo",
                                                       AmazonID = "angrygranrunroooutfit",
                                                       MacID = "",
                                                       WindowsPhoneID = "angry_gran_run_roo_outfit",
                                                       Managed = true,
                                                       isPlayableChracter = true
                                                   };

    public static AVInAppID GolemPurchase = new AVInAppID
                                                {
                                                    Name = "Golem",
                                                    AndroidID = "angry_gran_run_golem_outfit",
                                                    iOSID = "com.torriro.angrygranrun.store.golem",
                                                    AmazonID = "angrygranrungolemoutfit",
                                                    MacID = "",
                                                    WindowsPhoneID = "angry_gran_run_golem_outfit",
                                                    Managed = true,
                                                    isPlayableChracter = true
                                                };

    /// <summary>
    /// Every store ID here is identical to India7DaysPurchase's. Any scan of PurchaseList that
    /// stops at the first match, as the Amazon subclass's lookups do, therefore resolves these IDs
    /// to India7DaysPurchase, which is listed earlier, and never reaches this entry.
    /// </summary>
    public static AVInAppID RajSlumboyPurchase = new AVInAppID
                                                     {
                                                         Name = "Raj Slumboy",
                                                         AndroidID = "angry_gran_run_raj_outfit",
                                                         iOSID = "com.torriro.angrygranrun.store.indiaunlock",
                                                         AmazonID = "angry_gran_run_raj_outfit",
                                                         MacID = "",
                                                         WindowsPhoneID = "angry_gran_run_raj_outfit",
                                                         Managed = true,
                                                         isPlayableChracter = true
                                                     };
    
    /// <summary>
    /// Managed, but without isPlayableChracter, so it follows the same one-time delivery rule as
    /// outfits without being marked as a character.
    /// </summary>
    public static AVInAppID DoubleCoinsPurchase = new AVInAppID
                                                      {
                                                          Name = "Double Coins",
                                                          AndroidID = "angry_gran_run_double_coins_boost",
                                                          iOSID = "com.torriro.angrygranrun.store.doublecoinboost",
                                                          AmazonID = "angrygranrun06122012doublecoinboost",
                                                          MacID = "com.torriro.macangrygranrun.store.doublecoinboost",
                                                          WindowsPhoneID = "angry_gran_run_double_coins_boost",
                                                          Managed = true
                                                      };

    /// <summary>
    /// The promo packs reuse the coin and gem layout. Their Android, iOS, Amazon and Windows Phone
    /// IDs differ from those of the regular packs they mirror, so a notification for a promo
    /// matches only the promo entry.
    /// </summary>
    public static AVInAppID BronzePurchasePromo = new AVInAppID
                                                   {
                                                       Name = "9,999 Coins Promo",
                                                       AndroidID = "angry_gran_run_9999coinspromo",
                                                       iOSID = "com.torriro.angrygranrun.store.coinpack1promo",
                                                       AmazonID = "angrygranrun190920139999promo",
                                                       MacID = "",
                                                       WindowsPhoneID = "angry_gran_run_9999coinspromo",
                                                       Display = "9,999"
                                                   };

    public static AVInAppID SilverPurchasePromo = new AVInAppID
                                                 {
                                                     Name = "75,000 Coins Promo",
                                                     AndroidID = "angry_gran_run_75000coinspromo",
                                                     iOSID = "com.torriro.angrygranrun.store.coinpack2promo",
                                                     AmazonID = "angrygranrun1909201375000promo",
                                                     MacID = "",
                                                     WindowsPhoneID = "angry_gran_run_75000coinspromo",
                                                     Display = "75,000",
                                                 };


    public static AVInAppID GoldSuperLargePurchasePromo = new AVInAppID
                                                         {
                                                             Name = "2,200,000 Coins Promo",
                                                             AndroidID = "angry_gran_run_2200000coinspromo",
                                                             iOSID = "com.torriro.angrygranrun.store.coinpack5promo",
                                                             AmazonID = "angrygranrun190920132200000promo",
                                                             MacID = "",
                                                             WindowsPhoneID = "angry_gran_run_2200000coinspromo",
                                                             Display = "2,200,000",
                                                         };

    public static AVInAppID GemPurchase1Promo = new AVInAppID
                                               {
                                                   Name = "50 Gems Promo",
                                                   AndroidID = "angry_gran_run_50gemspromo",
                                                   iOSID = "com.torriro.angrygranrun.store.gempack1promo",
                                                   AmazonID = "angrygranrun1909201350gemspromo",
                                                   MacID = "",
                                                   WindowsPhoneID = "angry_gran_run_50gemspromo",
                                                   Display = "50",
                                               };
    
    /// <summary>
    /// This array must stay below every product it lists. Static field initialisers run in textual
    /// order, so moving it above a product would store null for that product, and Initialize would
    /// pass that null to PostProcessPurchaseInformation. Each product field declared above appears
    /// here exactly once. The order matters to any scan that stops at the first match and to
    /// CheckPurchaseList. The array and its entries are static and writable, so a subclass that
    /// sets Price or any other field changes it for every reader.
    /// </summary>
    public static AVInAppID[] PurchaseList = new[]
                     {
                         ResourceProPurchase,

                         // COINS 
                         BronzePurchase,
                         SilverPurchase,
                         GoldPurchase,
                         GoldLargePurchase,
                         GoldSuperLargePurchase,

                         // GEMS
                         GemPurchase1,
                         GemPurchase2,
                         GemPurchase3,
                         GemPurchase4,

                         // MANAGED
                         // Resource Pack
                         DiamondPurchase,

                                                             // Double Coins
                        DoubleCoinsPurchase,
                                                             
                                                             // PLAYER OUTFITS
                                                             Xmas12DaysPurchase,

                                                             // PROMOS
                                                             BronzePurchasePromo,
                                                             SilverPurchasePromo,
                                                             GoldSuperLargePurchasePromo,
                                                             GemPurchase1Promo,

                                                             Cupid7DaysPurchase,
                                                             Easter7DaysPurchase,
                                                             Football7DaysPurchase,
                                                             India7DaysPurchase,
                                                             SkeletonPurchase,
                                                             SantaPurchase,
                                                             RussianGirlPurchase,
                                                             HeartPurchase,
                                                             MexicanPurchase,
                                                             GuardPurchase,
                                                             BrazilianGirlPurchase,
                                                             RollerBladerPurchase,
                                                             CarpetManPurchase,
                                                             KangarooPurchase,
                                                             GolemPurchase,
                                                             RajSlumboyPurchase
                     };

    // Called each time a IAP is successfully purchased
    public System.Action<string> OnPurchaseSuccess;
    
    // Called when we successfully recieve updated purchase data
    public System.Action OnPurchaseDataUpdated;

    #region Abstract interface

    /// <summary>
    /// Calls the appropriate native purchase function.
    /// Also lets you do OS specific checks before attempting the
    /// purchase.
    /// </summary>
    /// <param name="id">AVInAppID struct that specifies what cross platform codes are being used</param>
    public abstract void RequestPurchase(AVInAppID id);

    /// <summary>
    /// Calls the appropriate native restore purchase function.
    /// Also lets you do OS specific checks before
    /// attempting the restore.
    /// </summary>
    public abstract void RestorePurchases();

    /// <summary>
    /// Prompts the user to let them know that their purchase
    /// failed.
    /// </summary>
    /// <param name="message">
    /// A <see cref="System.String"/>
    /// </param>
    public abstract void PurchaseFailed(string message);

    /// <summary>
    /// Processes the pricing information received by the native,
    /// inter-process code. 
    /// </summary>
    public abstract void OnPurchaseDataReceived(string data);

    /// <summary>
    /// Connects to the purchasing API, the callback should call
    /// <see cref="AVInAppUnity.OnPurchaseDataReceived"/> to inform the games purchasing object
    /// of the new pricing.
    /// </summary>
    public abstract void RequestPurchasePrices();

    #endregion

    #region Fire Events

    // Event called when a IAP fails for whatever reason
    private PurchaseFailedHandler m_EvtFail;
    /// <summary>
    /// Explicit accessors over m_EvtFail let outside code subscribe and unsubscribe but not raise
    /// or clear the event; only OnPurchaseFailed invokes it.
    /// </summary>
    public event PurchaseFailedHandler PurchaseFailedHandle
    {
        add
        {
            // Delegate combination appends value to the invocation list. Adding the same handler
            // twice makes it run twice for each failure.
            m_EvtFail += value;
        }
        remove
        {
            // Removes the last occurrence of value. Removing a handler that was never added leaves
            // the list unchanged, and removing the only remaining handler sets the field back to
            // null, which OnPurchaseFailed checks for.
            m_EvtFail -= value;
        }
    }


    #endregion

    #region getters setters

    /// <summary>
    /// Lazily creates the store object the first time it is read: a new, default-named GameObject
    /// gets an AVInAppUnityAndoid component, and that component becomes the shared instance. The
    /// getter does not call Initialize, so callers must still do that.
    /// </summary>
    public static AVInAppUnity Instance
    {
        get
        {
            if (!m_HasInitialised)
            {
                // Logged on every read until some instance has initialised, which flags code that
                // reaches the store too early. The object is still created and returned.
                Debug.LogWarning("AVInAppUnity.m_HasInitialised == false");
            }

            if (m_Instance == null)
            {
                var go = new GameObject();
                // AddComponent runs the new component's Awake before it returns, so any Awake-time
                // setup in that class has already happened by the time m_Instance is assigned.
                m_Instance = go.AddComponent<AVInAppUnityAndoid>();
            }

            return m_Instance;
        }
    }

    #endregion

    #region init

    /// <summary>
    /// A hook that runs at the end of the first Initialize, after every product has been
    /// post-processed. It is empty here, so an override that skips base loses nothing.
    /// </summary>
    protected virtual void OnStart()
    {
        
    }

    /// <summary>
    /// The body runs only for the first call on any instance. m_HasInitialised is set before the
    /// loop, so a call to Initialize made from a post-processing override or from OnStart returns
    /// at once instead of repeating the work. Each PurchaseList entry is passed to
    /// PostProcessPurchaseInformation in array order, and then OnStart is called.
    /// </summary>
    public void Initialize()
    {
        if (!m_HasInitialised)
        {
            m_HasInitialised = true;

            // Each entry goes through the virtual hook so the concrete subclass can register or
            // adjust it; the Amazon override, for example, registers the entry's AmazonID with its
            // billing interface.
            foreach (AVInAppID id in PurchaseList)
            {
                PostProcessPurchaseInformation(id);
            }

            OnStart();
        }
    }


    #endregion

    #region event handlers

    /// <summary>
    /// Function called when IAP is confirmed
    /// </summary>
    /// <param name="id">AVInAppID structure containing managed flag and the OnBought Action</param>
    protected static void FireOnBought(AVInAppID id)
    {
        // OnBought is optional on each product. Without this check a product with no action would
        // throw; with it, the call returns without delivering anything. CheckIAPEventHandlers
        // reports such products ahead of time.
        if (id.OnBought != null)
        {
            id.OnBought();
        }
    }

    /// <summary>
    /// Called automatically by <see cref="AVInAppUnity.Initialize"/> to allow inherited classes
    /// to fix-up the purchase data.
    /// </summary>
    /// <param name="id">
    /// A <see cref="AVInAppID"/>
    /// </param>
    public virtual void PostProcessPurchaseInformation(AVInAppID id)
    {
    }

    /// <summary>
    /// Function called when IAP fails for whatever reason
    /// </summary>
    /// <param name="id">AVInAppID structure containing name variable</param>
    public virtual void OnPurchaseFailed(AVInAppID id)
    {
        // AVMsgBox.Show is called before subscribers run, and it is called even when nobody has
        // subscribed to PurchaseFailedHandle. An override that does not call base loses both the
        // message and the event.
        AVMsgBox.Show("In-App Purchases", "Purchase failed for: " + id.Name);

        // The field is null when no handler is subscribed, so invoking it unchecked would throw a
        // NullReferenceException.
        if (m_EvtFail != null)
        {
            // Handlers receive the whole AVInAppID, not just its name, so they can react to flags
            // such as Managed.
            m_EvtFail(id);
        }
    }

    /// <summary>
    /// Used to send On Purchase Success event externally
    /// </summary>
    /// <param name="iapID">
    /// A <see cref="System.String"/>
    /// </param>
    protected void SendOnPurchaseSuccessEvent(string iapID)
    {
        // OnPurchaseSuccess is a public field rather than an event, so any code can assign it with
        // = and drop handlers that others added. This check covers the null value that leaves
        // behind.
        if (OnPurchaseSuccess != null)
        {
            // iapID is passed on unchanged. It is whatever string the subclass supplies, not an
            // AVInAppID.
            OnPurchaseSuccess(iapID);
        }
    }
    
    /// <summary>
    /// Sends OnPurchaseDataUpdated event to any subscribers to that event.  
    /// </summary>
    protected void SendOnPurchaseDataUpdatedEvent()
    {
        // Like OnPurchaseSuccess, this is a plain public delegate field, so the null check covers
        // the case with no handlers. The Amazon subclass calls this once for each price message
        // whose product ID matches an entry.
        if (OnPurchaseDataUpdated != null)
        {
            OnPurchaseDataUpdated();
        }
    }

    #endregion

    /// <summary>
    /// Checks if the AVInAppID doesn't have a callback and gives developers a heads up that purchases won't be delivered
    /// </summary>
    public static void CheckIAPEventHandlers()
    {
        // A diagnostic, not a guard: it logs one error for each product whose OnBought is null and
        // changes nothing. The result is meaningful only after the OnBought actions have been
        // assigned.
        foreach (AVInAppID id in PurchaseList)
        {
            if(id.OnBought == null)
            {
                Debug.LogError("ID doesn't have event set up for purchase: " + id.Name);
            }
        }
    }

    /// <summary>
    /// Checks if the Purchase list is equal to AVInAppID's ID list.
    /// </summary>
    public static void CheckPurchaseList()
    {
        // Works on a copy, so the removals below do not alter AVInAppID.IDs itself.
        List<AVInAppID> list = new List<AVInAppID>(AVInAppID.IDs);

        // List.Remove drops only the first equal element and returns false if none matches. A
        // PurchaseList entry missing from IDs is therefore passed over without any message, and a
        // product that appears twice in IDs but once here leaves one copy in the list.
        foreach (AVInAppID id in PurchaseList)
        {
            if (!list.Remove(id))
            {
            }
        }

        // Whatever is left is in AVInAppID.IDs but not in PurchaseList, so no loop in this class
        // or in the Amazon subclass will register, price or deliver it.
        foreach (AVInAppID id in list)
        {
            Debug.LogError(string.Format("ID Not added to purchase list: {0}", id.Name));
        }

        if (list.Count > 0)
        {
            // Debug.Break pauses the editor when the game runs there, so any unlisted product
            // halts play-testing at once.
            Debug.Break();
        }
    }
}
