/*
 * One override of a built-in text for a single language, which LanguageProvider lays over its
 * dictionary by LanguageType and TextType.
 */
using Lorlatra.Layout.Types;
using System;

namespace Lorlatra.Layout.Models
{
    public class LanguageModificationModel
    {
        public virtual Guid Id { get; set; }
        public virtual Guid CloudId { get; set; }
        public virtual LanguageType LanguageType { get; set; }
        public virtual TextType TextType { get; set; }
        public virtual string Value { get; set; }
        public virtual DateTime Modified { get; set; }

    }
}
