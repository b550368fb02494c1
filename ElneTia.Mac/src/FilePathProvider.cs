/*
 * Turns a file identifier into a path by rejecting null and returning the identifier's file-URL
 * form from the ToFileUrl extension.
 */
using System;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;
using ElneTia.Profiling;

namespace ElneTia.Mac
{
    [Instrumented]
    public class FilePathProvider : IFilePathProvider
    {
        public string GetPath( IFileId fileId )
        {
            if ( fileId == null )
            {
                throw new ArgumentNullException( "fileId" );
            }

            return fileId.ToFileUrl();
        }
    }
}
