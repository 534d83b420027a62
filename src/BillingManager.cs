/*
 * Loads the billing products configured in NPSettings, asks the native billing binding for their
 * store details, and reacts to the two billing events that the constructor subscribes to. When the
 * product request returns, the received list replaces the configured one, and an owned product
 * whose identifier equals NOADS switches ads off through the game model. Each finished transaction
 * is logged and passed on as a PURCHASE_COMPLETE LeanTween event. The no-ads helpers use index 0
 * of m_products and the character helpers use index 1, so array order decides which product is
 * bought or priced.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

//Handles all Products information for your Apps.
public class BillingManager 
{
	public const string NOADS="rotator_noads";
	//	Hoding for product information registered via NPSettings
	private 	BillingProduct[]		m_products;
	/// <summary>
	/// Set to true only when a non-null product list arrives, so it stays false after a request
	/// that returned only an error.
	/// </summary>
	private		bool					m_productRequestFinished;

	public BillingManager(){
		
		Debug.Log("init billing");
		m_products	= NPSettings.Billing.Products;
		m_productRequestFinished	= false;
		
		//	Register for billing event
		Billing.DidFinishProductsRequestEvent  	+= DidFinishProductsRequestEvent;
		// Both handlers are registered before the request below is made, so the response has a
		// handler when it comes back.
		Billing.DidReceiveTransactionInfoEvent	+= DidReceiveTransactionInfoEvent;
		
		//	Make a resquest to fetch product details from Store Kit or Google Play
		RequestBillingProducts(m_products);
	}
	private void OnDisable()
	{
		//	Remove event registration
		Billing.DidFinishProductsRequestEvent  	-= DidFinishProductsRequestEvent;
		Billing.DidReceiveTransactionInfoEvent	-= DidReceiveTransactionInfoEvent;
	}
	
	private void RequestBillingProducts(BillingProduct[] _products)
	{
		NPBinding.Billing.RequestForBillingProducts(_products);
	}
	
	public void RestoreCompletedTransactions()
	{
		NPBinding.Billing.RestoreCompletedTransactions();
	}
	
	private void BuyProduct(BillingProduct _product)
	{
		
		NPBinding.Billing.BuyProduct(_product);
	}
	
	private bool IsProductPurchased(string _productIdentifier)
	{
		return NPBinding.Billing.IsProductPurchased(_productIdentifier);
	}
	
	//	Below method will get called when response for product request have been received
	private void DidFinishProductsRequestEvent (BillingProduct[] _regProductsList, string _error)
	{
		Debug.Log (string.Format("Billing products request finished. Error = {0}.", _error));
		// A null list leaves m_products as the configured array and the flag false, and _error is
		// only logged.
		if(_regProductsList != null){
			m_productRequestFinished	= true;
			Debug.Log (string.Format("Totally {0} billing products information were received.", _regProductsList.Length));
			
			foreach (BillingProduct _curProduct in _regProductsList) {
				Debug.Log(_curProduct.Name+" "+_curProduct.ProductIdentifier+" "+NPBinding.Billing.IsProductPurchased(_curProduct.ProductIdentifier));
				// Of all received products, only an owned NOADS product triggers SetNoAds, so an
				// earlier no-ads purchase takes effect as soon as product details arrive.
				if(NPBinding.Billing.IsProductPurchased(_curProduct.ProductIdentifier) && _curProduct.ProductIdentifier==NOADS){
					GameModel.GetInstance().heyzapManager.SetNoAds();
				}
			}	
			
			// From here on, indices 0 and 1 in the buy and price helpers point into the array
			// returned by the store, not the NPSettings array.
			m_products = _regProductsList; 
		}
	}
	
	//	Below method will get called once transaction have been finished
	private void DidReceiveTransactionInfoEvent (BillingTransaction[] _transactionList, string _error)
	{
		Debug.Log (string.Format("Billing transaction finished. Error = {0}.", _error));
		
		if(_transactionList != null){
			Debug.Log (string.Format("Count of transaction information received = {0}.", _transactionList.Length));
			
			foreach (BillingTransaction _curTransaction in _transactionList) {
				Debug.Log ("Product Identifier = " + _curTransaction.ProductIdentifier);
				Debug.Log ("Transaction State = " + _curTransaction.TransactionState);
				Debug.Log ("Verification State = " + _curTransaction.VerificationState);
				Debug.Log ("Transaction Date[UTC] = " + _curTransaction.TransactionDateUTC);
				Debug.Log ("Transaction Date[Local] = " + _curTransaction.TransactionDateLocal);
				Debug.Log ("Transaction Identifier = " + _curTransaction.TransactionIdentifier);
				Debug.Log ("Error = " + _curTransaction.Error);
					
				// Every transaction is dispatched whatever its TransactionState or Error, so
				// listeners must check those fields themselves.
				LeanTween.dispatchEvent(GameEvents.PURCHASE_COMPLETE,_curTransaction);
			}

		}
	}
	public void buyCharacter(){
		// Index 1 needs at least two products, or an IndexOutOfRangeException is thrown.
		BuyProduct(m_products[1]);
	}
	public string getCharacterPrice(){
		return m_products[1].LocalizedPrice;
	}
	public void buyNoads(){
		BuyProduct(m_products[0]);
		Debug.Log("buy "+m_products[0].Name+" "+m_products[0].ProductIdentifier);
	}

	public BillingProduct getNoad(){
		return m_products[0];
	}
}
