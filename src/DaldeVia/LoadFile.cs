/*
 * Wraps one Unity WWW transfer: building a LoadRequest starts it at once, as a GET when only a URL
 * is given and as a POST when a data string is added. Each request carries optional completion,
 * error and progress callbacks and a frame counter whose setter raises bTimeOut. LoadParam is the
 * result shape handed to the completion callback.
 */
using UnityEngine;
using System.Text;

namespace DaldeVia
{
	public	class LoadFileType
	{
		public const string JSON = "json";
		public const string IMAGE = "image";
	}

	public class LoadRequest
	{
		/// <summary>
		/// Frame limit checked by the loadTotalFrames setter: a count of 301 times out, 300 does
		/// not.
		/// </summary>
		public const int TIME_OUT_FRAMES = 300;

		public delegate void DownCompleteDelegate(LoadParam param);

		public delegate void ErrorDelegate(LoadRequest request);

		public delegate void ProcessDelegate(float processValue, int fileTotalSize = 0);

		public DownCompleteDelegate completeFunction;

		public ErrorDelegate errorFunction;

		public ProcessDelegate processFunction;


		private int _nloadTotalFrames;

		public bool bTimeOut;

		public string requestURL;

		public string fileType;

		public string requestData;

		public WWW wwwTarget;

		public LoadRequest(string url, string type = "", DownCompleteDelegate completeFunc = null,
			ErrorDelegate errorFunc = null, ProcessDelegate processFunc = null)
		{
			requestURL = url;
			fileType = type;

			if(completeFunc != null)
			{
				completeFunction = completeFunc;
			}
			
			if(errorFunc != null)
			{
				errorFunction = errorFunc;
			}

			if(processFunc != null)
			{
				processFunction = processFunc;
			}

			UnityEngine.Debug.Log(requestURL);
			// The WWW object is created here, so the transfer is already running when the
			// constructor returns.
			wwwTarget = new WWW(requestURL);
		}

		public LoadRequest(string url, string data, string type = "", DownCompleteDelegate completeFunc = null,
		                   ErrorDelegate errorFunc = null, ProcessDelegate processFunc = null)
		{
			requestURL = url;
			fileType = type;
			requestData = data;

			if(completeFunc != null)
			{
				completeFunction = completeFunc;
			}
			
			if(errorFunc != null)
			{
				errorFunction = errorFunc;
			}
			
			if(processFunc != null)
			{
				processFunction = processFunc;
			}
			
			UnityEngine.Debug.Log(requestURL);
			// The body is the data string encoded with Encoding.Default, so the bytes sent follow
			// the platform's default code page; a null data string makes GetBytes throw.
			byte[] postBytes = System.Text.Encoding.Default.GetBytes(requestData);
			wwwTarget = new WWW(requestURL, postBytes);
		}

		public int loadTotalFrames
		{
			get
			{
				return _nloadTotalFrames;
			}
			set
			{
				_nloadTotalFrames = value;
				// bTimeOut is only ever set to true here and is never cleared, so lowering the
				// count later does not undo a timeout.
				if(_nloadTotalFrames > TIME_OUT_FRAMES)
				{
					bTimeOut = true;
				}
			}
		}
	}

	public class LoadParam
	{
		public string fileType;
		public string url;
		public Texture2D texture2D;
		public string text = string.Empty;
	}

}
