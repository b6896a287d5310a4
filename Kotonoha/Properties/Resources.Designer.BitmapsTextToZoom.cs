/*
 * Exposes image resources as static Bitmap properties of the Resources partial class. Each getter
 * asks ResourceManager for the object stored under a key equal to its own property name, passing
 * resourceCulture; when that culture is null, ResourceManager uses the current UI culture and
 * walks the usual parent-culture fallback. The result is cast to Bitmap, so an absent resource
 * yields null while a resource of another type makes the cast throw InvalidCastException. The
 * getters share only ResourceManager and resourceCulture and can be read in any order.
 */
namespace Kotonoha.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// Looks up "text_indent_remove" under resourceCulture and casts whatever object comes back
        /// to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_indent_remove
        {
            get
            {
                object obj = ResourceManager.GetObject("text_indent_remove", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Yields null when no culture in the fallback chain has a resource named "text_italic".
        /// </summary>
        internal static System.Drawing.Bitmap text_italic
        {
            get
            {
                object obj = ResourceManager.GetObject("text_italic", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "text_kerning" is matched case-sensitively, so it must equal the resource name
        /// exactly.
        /// </summary>
        internal static System.Drawing.Bitmap text_kerning
        {
            get
            {
                object obj = ResourceManager.GetObject("text_kerning", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if "text_letter_omega" holds an object that is not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_letter_omega
        {
            get
            {
                object obj = ResourceManager.GetObject("text_letter_omega", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Renaming this property leaves its lookup key "text_letterspacing" unchanged, so both
        /// have to be edited together.
        /// </summary>
        internal static System.Drawing.Bitmap text_letterspacing
        {
            get
            {
                object obj = ResourceManager.GetObject("text_letterspacing", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Every read runs a new ResourceManager lookup for "text_linespacing"; the property keeps
        /// no field of its own.
        /// </summary>
        internal static System.Drawing.Bitmap text_linespacing
        {
            get
            {
                object obj = ResourceManager.GetObject("text_linespacing", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Fetches "text_list_bullets" for resourceCulture and returns it cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_list_bullets
        {
            get
            {
                object obj = ResourceManager.GetObject("text_list_bullets", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when "text_list_numbers" is missing from every
        /// fallback culture.
        /// </summary>
        internal static System.Drawing.Bitmap text_list_numbers
        {
            get
            {
                object obj = ResourceManager.GetObject("text_list_numbers", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Lookup by "text_lowercase" is case-sensitive; a resource stored under different casing
        /// would not be found.
        /// </summary>
        internal static System.Drawing.Bitmap text_lowercase
        {
            get
            {
                object obj = ResourceManager.GetObject("text_lowercase", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A non-Bitmap object stored under "text_padding_bottom" makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap text_padding_bottom
        {
            get
            {
                object obj = ResourceManager.GetObject("text_padding_bottom", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The string "text_padding_left" is the lookup key, independent of the property name it
        /// happens to match.
        /// </summary>
        internal static System.Drawing.Bitmap text_padding_left
        {
            get
            {
                object obj = ResourceManager.GetObject("text_padding_left", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// No caching happens in this getter; each access asks ResourceManager for
        /// "text_padding_right" again.
        /// </summary>
        internal static System.Drawing.Bitmap text_padding_right
        {
            get
            {
                object obj = ResourceManager.GetObject("text_padding_right", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Asks ResourceManager for "text_padding_top" in resourceCulture and casts the result to
        /// Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_padding_top
        {
            get
            {
                object obj = ResourceManager.GetObject("text_padding_top", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A missing "text_replace" resource gives null, since casting null to Bitmap succeeds.
        /// </summary>
        internal static System.Drawing.Bitmap text_replace
        {
            get
            {
                object obj = ResourceManager.GetObject("text_replace", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// "text_signature" must match the resource name character for character, case included.
        /// </summary>
        internal static System.Drawing.Bitmap text_signature
        {
            get
            {
                object obj = ResourceManager.GetObject("text_signature", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// If "text_smallcaps" resolves to some other type, the cast throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap text_smallcaps
        {
            get
            {
                object obj = ResourceManager.GetObject("text_smallcaps", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Changing this property's name does not change the key "text_strikethrough" it looks up.
        /// </summary>
        internal static System.Drawing.Bitmap text_strikethrough
        {
            get
            {
                object obj = ResourceManager.GetObject("text_strikethrough", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each read performs its own lookup of "text_subscript"; nothing is stored between calls.
        /// </summary>
        internal static System.Drawing.Bitmap text_subscript
        {
            get
            {
                object obj = ResourceManager.GetObject("text_subscript", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Resolves "text_superscript" through resourceCulture and its fallbacks, then casts to
        /// Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_superscript
        {
            get
            {
                object obj = ResourceManager.GetObject("text_superscript", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Produces null if "text_underline" exists in none of the searched cultures.
        /// </summary>
        internal static System.Drawing.Bitmap text_underline
        {
            get
            {
                object obj = ResourceManager.GetObject("text_underline", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "text_uppercase" is compared with case sensitivity against the resource names.
        /// </summary>
        internal static System.Drawing.Bitmap text_uppercase
        {
            get
            {
                object obj = ResourceManager.GetObject("text_uppercase", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException when the object under "textfield" is not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap textfield
        {
            get
            {
                object obj = ResourceManager.GetObject("textfield", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The literal key "textfield_add" must be edited along with the property name if either
        /// changes.
        /// </summary>
        internal static System.Drawing.Bitmap textfield_add
        {
            get
            {
                object obj = ResourceManager.GetObject("textfield_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A fresh ResourceManager call for "textfield_delete" happens on every access.
        /// </summary>
        internal static System.Drawing.Bitmap textfield_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("textfield_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Looks up "textfield_key" with resourceCulture and casts the stored object to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap textfield_key
        {
            get
            {
                object obj = ResourceManager.GetObject("textfield_key", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null when no resource named "textfield_rename" is found along the culture chain.
        /// </summary>
        internal static System.Drawing.Bitmap textfield_rename
        {
            get
            {
                object obj = ResourceManager.GetObject("textfield_rename", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The lookup key "thumb_down" is case-sensitive and must match the stored name exactly.
        /// </summary>
        internal static System.Drawing.Bitmap thumb_down
        {
            get
            {
                object obj = ResourceManager.GetObject("thumb_down", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// An object of another type stored as "thumb_up" makes this cast throw
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap thumb_up
        {
            get
            {
                object obj = ResourceManager.GetObject("thumb_up", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Renaming the property alone leaves the key "tick" in place; the two are tied only by
        /// this string.
        /// </summary>
        internal static System.Drawing.Bitmap tick
        {
            get
            {
                object obj = ResourceManager.GetObject("tick", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access repeats the ResourceManager lookup for "time"; the getter keeps no state.
        /// </summary>
        internal static System.Drawing.Bitmap time
        {
            get
            {
                object obj = ResourceManager.GetObject("time", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Fetches "time_add" for resourceCulture and returns it cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap time_add
        {
            get
            {
                object obj = ResourceManager.GetObject("time_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Yields null if "time_delete" is absent from every culture that is searched.
        /// </summary>
        internal static System.Drawing.Bitmap time_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("time_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// "time_go" is matched with case sensitivity, so differing capitalisation misses the
        /// resource.
        /// </summary>
        internal static System.Drawing.Bitmap time_go
        {
            get
            {
                object obj = ResourceManager.GetObject("time_go", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the "timeline_marker" entry is not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap timeline_marker
        {
            get
            {
                object obj = ResourceManager.GetObject("timeline_marker", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "transmit" is a separate literal from the property name and must be kept in step
        /// with it.
        /// </summary>
        internal static System.Drawing.Bitmap transmit
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Every read asks ResourceManager for "transmit_add" anew; nothing is held in a field.
        /// </summary>
        internal static System.Drawing.Bitmap transmit_add
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Resolves "transmit_blue" under resourceCulture and casts the result to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap transmit_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_blue", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A missing "transmit_delete" resource comes back as null rather than an exception.
        /// </summary>
        internal static System.Drawing.Bitmap transmit_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "transmit_edit" must match the resource name exactly, including case.
        /// </summary>
        internal static System.Drawing.Bitmap transmit_edit
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_edit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A non-Bitmap value under "transmit_error" makes the cast throw InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap transmit_error
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_error", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Renaming this property does not alter its lookup key "transmit_go".
        /// </summary>
        internal static System.Drawing.Bitmap transmit_go
        {
            get
            {
                object obj = ResourceManager.GetObject("transmit_go", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access performs a new lookup of "tux"; the getter stores nothing between calls.
        /// </summary>
        internal static System.Drawing.Bitmap tux
        {
            get
            {
                object obj = ResourceManager.GetObject("tux", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Asks ResourceManager for "UDCast" in resourceCulture and casts the object to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UDCast
        {
            get
            {
                object obj = ResourceManager.GetObject("UDCast", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null when "elraro" is not present in any culture along the fallback chain.
        /// </summary>
        internal static System.Drawing.Bitmap elraro
        {
            get
            {
                object obj = ResourceManager.GetObject("elraro", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "Underline" starts with a capital U and, being matched case-sensitively, is
        /// distinct from "text_underline" and from any lowercase "underline".
        /// </summary>
        internal static System.Drawing.Bitmap Underline
        {
            get
            {
                object obj = ResourceManager.GetObject("Underline", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the object stored under "UPD" is of another type.
        /// </summary>
        internal static System.Drawing.Bitmap UPD
        {
            get
            {
                object obj = ResourceManager.GetObject("UPD", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The literal "user" is the lookup key; changing the property name leaves it untouched.
        /// </summary>
        internal static System.Drawing.Bitmap user
        {
            get
            {
                object obj = ResourceManager.GetObject("user", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Every read repeats the ResourceManager lookup for "user_add"; no field caches it.
        /// </summary>
        internal static System.Drawing.Bitmap user_add
        {
            get
            {
                object obj = ResourceManager.GetObject("user_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Fetches "user_comment" through resourceCulture and returns it cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_comment
        {
            get
            {
                object obj = ResourceManager.GetObject("user_comment", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Yields null if no searched culture contains "user_delete".
        /// </summary>
        internal static System.Drawing.Bitmap user_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("user_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// "user_edit" is compared case-sensitively with the stored resource names.
        /// </summary>
        internal static System.Drawing.Bitmap user_edit
        {
            get
            {
                object obj = ResourceManager.GetObject("user_edit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A stored object under "user_female" that is not a Bitmap makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap user_female
        {
            get
            {
                object obj = ResourceManager.GetObject("user_female", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "user_go" must be edited together with the property name if either changes.
        /// </summary>
        internal static System.Drawing.Bitmap user_go
        {
            get
            {
                object obj = ResourceManager.GetObject("user_go", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access asks ResourceManager for "user_gray" again; the getter is stateless.
        /// </summary>
        internal static System.Drawing.Bitmap user_gray
        {
            get
            {
                object obj = ResourceManager.GetObject("user_gray", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Looks up "user_green" with resourceCulture and casts the stored object to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_green
        {
            get
            {
                object obj = ResourceManager.GetObject("user_green", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A missing "user_orange" resource results in null, since the cast of null succeeds.
        /// </summary>
        internal static System.Drawing.Bitmap user_orange
        {
            get
            {
                object obj = ResourceManager.GetObject("user_orange", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "user_red" must equal the resource name exactly, capitalisation included.
        /// </summary>
        internal static System.Drawing.Bitmap user_red
        {
            get
            {
                object obj = ResourceManager.GetObject("user_red", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException when "user_suit" resolves to something other than a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_suit
        {
            get
            {
                object obj = ResourceManager.GetObject("user_suit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Renaming the property leaves the lookup key "vcard" as it is.
        /// </summary>
        internal static System.Drawing.Bitmap vcard
        {
            get
            {
                object obj = ResourceManager.GetObject("vcard", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A fresh lookup of "vcard_add" runs on every read; nothing is kept between calls.
        /// </summary>
        internal static System.Drawing.Bitmap vcard_add
        {
            get
            {
                object obj = ResourceManager.GetObject("vcard_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Resolves "vcard_delete" under resourceCulture and its fallbacks, then casts to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap vcard_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("vcard_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null if "vcard_edit" exists in none of the searched cultures.
        /// </summary>
        internal static System.Drawing.Bitmap vcard_edit
        {
            get
            {
                object obj = ResourceManager.GetObject("vcard_edit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "vector" is matched with case sensitivity against the resource names.
        /// </summary>
        internal static System.Drawing.Bitmap vector
        {
            get
            {
                object obj = ResourceManager.GetObject("vector", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// An object of another type under "vector_add" makes the cast throw InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap vector_add
        {
            get
            {
                object obj = ResourceManager.GetObject("vector_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The literal key "vector_delete" is independent of the property name and must be kept in
        /// step with it.
        /// </summary>
        internal static System.Drawing.Bitmap vector_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("vector_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access repeats the ResourceManager lookup for "wand"; the getter holds no field.
        /// </summary>
        internal static System.Drawing.Bitmap wand
        {
            get
            {
                object obj = ResourceManager.GetObject("wand", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Fetches "weather_clouds" for resourceCulture and returns it cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap weather_clouds
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_clouds", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Yields null when no culture in the fallback chain has "weather_cloudy".
        /// </summary>
        internal static System.Drawing.Bitmap weather_cloudy
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_cloudy", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// "weather_lightning" must match the stored name exactly, including case.
        /// </summary>
        internal static System.Drawing.Bitmap weather_lightning
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_lightning", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the "weather_rain" entry is not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap weather_rain
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_rain", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Changing this property's name does not change the key "weather_snow".
        /// </summary>
        internal static System.Drawing.Bitmap weather_snow
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_snow", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Every read asks ResourceManager for "weather_sun" anew; nothing is stored.
        /// </summary>
        internal static System.Drawing.Bitmap weather_sun
        {
            get
            {
                object obj = ResourceManager.GetObject("weather_sun", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Looks up "webcam" under resourceCulture and casts the stored object to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap webcam
        {
            get
            {
                object obj = ResourceManager.GetObject("webcam", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A missing "webcam_add" resource comes back as null rather than an exception.
        /// </summary>
        internal static System.Drawing.Bitmap webcam_add
        {
            get
            {
                object obj = ResourceManager.GetObject("webcam_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "webcam_delete" is case-sensitive, so other capitalisation would miss it.
        /// </summary>
        internal static System.Drawing.Bitmap webcam_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("webcam_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A non-Bitmap object stored under "webcam_error" makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap webcam_error
        {
            get
            {
                object obj = ResourceManager.GetObject("webcam_error", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "WebSocket" keeps its mixed case and must be edited along with the property
        /// name.
        /// </summary>
        internal static System.Drawing.Bitmap WebSocket
        {
            get
            {
                object obj = ResourceManager.GetObject("WebSocket", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access performs a new lookup of "world"; the getter keeps no state.
        /// </summary>
        internal static System.Drawing.Bitmap world
        {
            get
            {
                object obj = ResourceManager.GetObject("world", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Resolves "world_add" through resourceCulture and casts the result to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap world_add
        {
            get
            {
                object obj = ResourceManager.GetObject("world_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null when "world_delete" is absent from every searched culture.
        /// </summary>
        internal static System.Drawing.Bitmap world_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("world_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// "world_edit" is compared case-sensitively against the resource names.
        /// </summary>
        internal static System.Drawing.Bitmap world_edit
        {
            get
            {
                object obj = ResourceManager.GetObject("world_edit", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if "world_go" holds an object that is not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap world_go
        {
            get
            {
                object obj = ResourceManager.GetObject("world_go", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Renaming this property leaves its lookup key "world_link" unchanged.
        /// </summary>
        internal static System.Drawing.Bitmap world_link
        {
            get
            {
                object obj = ResourceManager.GetObject("world_link", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// A fresh ResourceManager call for "wrench" happens on every read.
        /// </summary>
        internal static System.Drawing.Bitmap wrench
        {
            get
            {
                object obj = ResourceManager.GetObject("wrench", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Fetches "wrench_orange" for resourceCulture and returns it cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap wrench_orange
        {
            get
            {
                object obj = ResourceManager.GetObject("wrench_orange", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Yields null if no culture along the fallback chain contains "xhtml".
        /// </summary>
        internal static System.Drawing.Bitmap xhtml
        {
            get
            {
                object obj = ResourceManager.GetObject("xhtml", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "xhtml_add" must match the resource name exactly, case included.
        /// </summary>
        internal static System.Drawing.Bitmap xhtml_add
        {
            get
            {
                object obj = ResourceManager.GetObject("xhtml_add", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// An object of another type under "xhtml_delete" makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap xhtml_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("xhtml_delete", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The literal "xhtml_go" is the lookup key, separate from the property name.
        /// </summary>
        internal static System.Drawing.Bitmap xhtml_go
        {
            get
            {
                object obj = ResourceManager.GetObject("xhtml_go", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Each access repeats the lookup of "xhtml_valid"; nothing is cached in this class.
        /// </summary>
        internal static System.Drawing.Bitmap xhtml_valid
        {
            get
            {
                object obj = ResourceManager.GetObject("xhtml_valid", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Looks up "zoom" with resourceCulture and casts the stored object to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap zoom
        {
            get
            {
                object obj = ResourceManager.GetObject("zoom", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when "zoom_in" is missing from all fallback cultures.
        /// </summary>
        internal static System.Drawing.Bitmap zoom_in
        {
            get
            {
                object obj = ResourceManager.GetObject("zoom_in", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        /// The key "zoom_out" is matched case-sensitively against the stored resource names.
        /// </summary>
        internal static System.Drawing.Bitmap zoom_out
        {
            get
            {
                object obj = ResourceManager.GetObject("zoom_out", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
    }
}
