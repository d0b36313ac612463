/*
 * Defines a Java RuntimeException subclass for the USB serial driver. Its constructors only pass
 * the message, cause or JNI handle on to the base class.
 */
using Java.Lang;
using System;

namespace Hoho.Android.UsbSerial.Driver
{
	public class UsbSerialRuntimeException : RuntimeException
	{

		public UsbSerialRuntimeException()
		{
		}

		public UsbSerialRuntimeException(Throwable throwable) : base(throwable)
		{
		}

		public UsbSerialRuntimeException(string detailMessage) : base(detailMessage)
		{
		}

		public UsbSerialRuntimeException(string detailMessage, Throwable throwable) : base(detailMessage, throwable)
		{
		}

		/// <summary>
		/// This is the handle-wrapping constructor that Android bindings use when they surface an
		/// existing Java object reference as this managed type.
		/// </summary>
		protected UsbSerialRuntimeException(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
