/*
 * Carries the outcome of an operation as a status flag, a returned object of type T and exception
 * text, each a plain settable property.
 */
using System;

namespace Data.Repositories
{
    public class OperationResult<T>
    {
        /// <summary>
        /// No rule links the three values: each is set on its own, so callers should check each
        /// one.
        /// </summary>
        private bool _status;
        private T _objetoRetorno;
        private String _exception;

        public OperationResult()
        {
        }

        public bool status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public T objetoRetorno
        {
            get
            {
                return _objetoRetorno;
            }
            set
            {
                _objetoRetorno = value;
            }
        }

        public string exception
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }



    }
}
