/*
 * Implements ITTRestService on BestHTTP with a frame-based timeout. The expected order is
 * SetRequest, which builds the HTTPRequest and stores the callbacks, then SetHeader, RawData or
 * SetCrecedentials, then Send. Those middle calls need the request that SetRequest creates. Send
 * starts a timeout coroutine on the injected routine runner. The isRequesting flag, shared between
 * that coroutine and the completion callback, decides which one reports.
 */
using System;
using System.Net;
using System.Collections;
using BestHTTP;
using BestHTTP.Authentication;
using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
	public class TTBestHTTPRestService : ITTRestService
	{
		private HTTPRequest request;
		private bool isRequesting;

		private delegateTTrestResponse _onCompleteCallback;
		private delegateTTrestError _onErrorCallback;
		/// <summary>
		/// Seconds before the request is aborted; SetTimeout changes it only for Sends made
		/// afterwards.
		/// </summary>
		private float _timeoutTimer = 10f;

		private IEnumerator routine;

		#region IRestService implementation

	
		[Inject]
		public IRoutineRunner routineRunner { get; set;}

		public TTBestHTTPRestService ()
		{

		}

		public void SetRequest(Uri uri, TThttpMethod methodType, delegateTTrestResponse callback, delegateTTrestError onError){
			_onErrorCallback = onError;
			_onCompleteCallback = callback;
			// Relies on a conversion from TThttpMethod to BestHTTP's HTTPMethods.
			HTTPMethods bestHttpMethod = methodType;
			request = new HTTPRequest (uri, bestHttpMethod, OnRequestComplete);	



		}
		private void OnRequestComplete(HTTPRequest req, HTTPResponse resp){

			// An aborted state comes from OnTimeout, which has already reported "Time Out".
			// Returning here keeps the error from being reported twice.
			if(req.State == HTTPRequestStates.Aborted){
				Debug.LogWarning("Aborted Due To Timeout");
				return;
			}
			if (resp == null) {
				Debug.LogError ("Null Response");
				isRequesting = false;
				if(_onErrorCallback != null)
					_onErrorCallback("Null Response");

				return;
			}

			isRequesting = false;

			// Every received status code, including 4xx and 5xx, goes to the completion callback;
			// the caller decides what counts as success.
			HttpStatusCode statusCode = (HttpStatusCode)resp.StatusCode;
			string responseText = resp.DataAsText;

			if(_onCompleteCallback != null)
				_onCompleteCallback(statusCode,responseText);
			
		}
		public void SetHeader(string name, string value){
			request.SetHeader (name, value);
		}
		public byte[] RawData{
			get{
				return request.RawData;
			}
			set{
				request.RawData = value;
			}
		}
		public void SetTimeout (float timeout)
		{
			_timeoutTimer = timeout;
		}
		public void SetCrecedentials (string username, string password)
		{
			request.Credentials = new Credentials (AuthenticationTypes.Basic, username, password); 
		}
		public void Send(){
			isRequesting = true;
			routine = TimeoutTimer (_timeoutTimer, OnTimeout);
			routineRunner.StartCoroutine(routine);
			request.Send ();	
		}

		private void OnTimeout ()
		{				
			Debug.LogError ("Time Out");
			isRequesting = false;
			request.Abort ();
			routineRunner.StopCoroutine(routine);
			if (_onErrorCallback != null)	
				_onErrorCallback ("Time Out");
		}
		/// <summary>
		/// Adds Time.deltaTime each frame and stops quietly once isRequesting is cleared. With a
		/// timeout of 10, it calls onTimeout on the first frame where elapsed time exceeds 10
		/// seconds.
		/// </summary>
		private IEnumerator TimeoutTimer(float time, Action onTimeout){
			float elapsedTime = 0;
			do{	
				if(!isRequesting)
					yield break;
				elapsedTime += Time.deltaTime;
				yield return null;
			}while(elapsedTime <= time);

			if(onTimeout != null)
				onTimeout();

			yield break;
		}
		#endregion
	}
}
