#!/usr/bin/env python3
"""Stand-in for a Team Foundation Server: answers the four TFS REST calls the program makes.

Usage: python3 stubs/tfs_server.py PORT  ->  server URL http://localhost:PORT/tfs

It reads the data folder ($TFS_DATA, else stubs/tfs-data beside this file) on every request:
collections are its folders, projects the folders in a collection, work item types the files
{Project}/WorkItemTypes/{Type}.xml, and their fields the FIELDS/FIELD entries of that definition.
Anything else, or a name that does not exist, answers 404.
"""
import json
import os
import sys
import xml.etree.ElementTree as ElementTree
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

DATA = os.environ.get("TFS_DATA") or os.path.join(os.path.dirname(os.path.abspath(__file__)), "tfs-data")


def folders(path):
    return sorted(name for name in os.listdir(path) if os.path.isdir(os.path.join(path, name)))


def work_item_types(project):
    types = os.path.join(project, "WorkItemTypes")
    if not os.path.isdir(types):
        return []
    return sorted(name[:-4] for name in os.listdir(types) if name.endswith(".xml"))


def fields(definition):
    return [{"name": field.get("name"), "referenceName": field.get("refname")}
            for field in ElementTree.parse(definition).getroot().iter("FIELD")]


def answer(parts):
    """Returns the list for the path's parts, or None when nothing is there."""
    if len(parts) < 3 or parts[0] != "tfs":
        return None
    if parts[1:] == ["_apis", "projectCollections"]:
        return [{"name": name} for name in folders(DATA)]
    collection = os.path.join(DATA, parts[1])
    if parts[1].startswith(".") or not os.path.isdir(collection):
        return None
    if parts[2:] == ["_apis", "projects"]:
        return [{"name": name} for name in folders(collection)]
    if len(parts) < 6 or parts[3:6] != ["_apis", "wit", "workitemtypes"] or parts[2] not in folders(collection):
        return None
    project = os.path.join(collection, parts[2])
    if len(parts) == 6:
        return [{"name": name} for name in work_item_types(project)]
    if len(parts) == 8 and parts[7] == "fields" and parts[6] in work_item_types(project):
        return fields(os.path.join(project, "WorkItemTypes", parts[6] + ".xml"))
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        parts = [unquote(part) for part in urlsplit(self.path).path.strip("/").split("/")]
        value = answer(parts)
        if value is None:
            self.send_error(404)
            return
        body = json.dumps({"count": len(value), "value": value}).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
